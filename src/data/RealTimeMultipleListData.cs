/*
 * Wraps a list of live multiplier breakdowns, each RealTimeMultipleData tagged by userID.
 */
using System.Collections.Generic;
namespace data{
public struct RealTimeMultipleListData{
	public List<RealTimeMultipleData> list;
    

}
}
