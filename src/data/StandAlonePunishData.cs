/*
 * Record of an id, condition, aim, punish type and punish value.
 */
namespace data{
public struct StandAlonePunishData{
	public int id;
	public int condition;
	public int aim;
	public int punishType;
	public int punish;
}
}
