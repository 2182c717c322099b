/*
 * Record of an id, an aim and three parameters, the last a string.
 */
namespace data{
public struct StandAloneReachData{
	public int id;
	public int aim;
	public int parm1;
	public int parm2;
	public string parm3;
    
}
}
