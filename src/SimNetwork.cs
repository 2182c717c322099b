/// <summary>
/// SIM carrier kind: 0 for no SIM, 1 to 3 one carrier each.
/// </summary>
public enum SimNetwork{
	NoSim = 0,
	Mobile = 1,
	Unicom = 2,
	Telcom = 3
}
