namespace data{
//   星球信息
public struct RoomStarData{
	// 星球消耗乙醇倍率
	public int starMultiple;
	// 星球进洞的袋号
	public int starHole;

}
}
