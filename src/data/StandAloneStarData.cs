/*
 * Record of an id, from and to values, and a star count.
 */
namespace data{
public struct StandAloneStarData{
	public int id;
	public int from;
	public int to;
	public int starNum;
}
}
