namespace data{
//   大厅回调进入方式
public enum BACK_TO_HALL_ENTER{
    // 普通大厅
	NORMAL_HALL = 0,
    // 单机场大厅快速入场
	QUICK_PLAY_GAME = 1,
    //  单机场分组赛场
	STAND_ALONE_GROUP = 2,
    //  单机场普通赛场
	STAND_ALONE_LEVEL = 3,
    //  单机场离线赛普通场
	STAND_ALONE_OFF_LINE_LEVEL = 4,
    //  单击场离线赛分组赛
	STAND_ALONE_OFF_LINE_GROUP = 5,
}
}
