/// <summary>
/// Codes of the single-mode level data (singleconfig): the rule types of a level's win, star and
/// punish conditions, and the open state of steps and levels.
/// </summary>
public class EnumManager
{
	public enum ENABLE_STATE
	{
		T_ENABLE = 1
	}

	/// <summary>Win rules; SingleGameExample judges 1 by shots and 3 by pocketed balls.</summary>
	public enum WIN_TYPE
	{
		POLE_NUM = 1,
		TIME_NUM = 2,
		ENTER_NUM = 3
	}

	/// <summary>Star rules: by time taken or by shots (杆数).</summary>
	public enum START_TYPE
	{
		TIME = 1,
		GAN_SHU = 2
	}

	/// <summary>Punish rules.</summary>
	public enum IMMIT_TYPE
	{
		LESS_ENTER = 1,
		NO_NEED_ENTERBALL_NUM = 2,
		HIT_NUM = 3
	}
}
