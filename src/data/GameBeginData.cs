/*
 * Start-of-game payload: a list of entries, each a player mid and win count.
 */
using System.Collections.Generic;
namespace data{
	//  游戏开局需要的数据
	public struct GameBeginData{
		public List<GameBeginDataInfo> list;
	}
}
