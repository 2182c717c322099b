namespace data{
/// <summary>
/// One lobby venue; baseChips is the base stake.
/// </summary>
public struct HallSiteData{
	//  场次ID
	public int placeID;
	//  游戏总人数
	public int totalHumanNum;
	//  底分
	public int baseChips;
    
}

}
