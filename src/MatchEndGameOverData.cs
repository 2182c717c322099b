/*
 * End-of-stage match result: stage, winner mid, award, per-user results, type, room close time,
 * spare extras.
 */
using System.Collections.Generic;

public struct MatchEndGameOverData{
	//  赛事阶段
	public int stage;
	//  冠军用户mid
	public int winnerMid;
	// 本阶段冠军奖励金额
	public int championAward;
	// 用户列表
	public List<MatchOverUserData> overUserList;
	public int type;	
	public int roomCloseTime;
	public string extras;//备用字段
}
