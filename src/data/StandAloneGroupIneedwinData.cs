/*
 * Two-field record pairing an id with a condition value.
 */
namespace data{
public struct StandAloneGroupIneedwinData{
	public int id;
	public int condition;
}
}
