/*
 * Keeps the game's local settings and the last player's cached account data in Unity PlayerPrefs,
 * exposing each value as a static property that reads and writes the store directly. Money, user
 * info and single-player data are stored per player by appending UserMid to their keys, so UserMid
 * must be set before those values are read or written. UDID builds a device identifier on first
 * access and reuses the stored value afterwards.
 */
using UnityEngine;
using System;

public class PlayerCache
{
	public const string UDID1 = "cfcd208495d565ef66e7dff9f98764da";
	public const string UDID2 = "5284047f4ffb4e04824a2fd1d1f0cd62";
	public PlayerCache()
	{

	}
	/// <summary>
	/// Flags are stored as 1 or 0 ints with a default of 1, so each reads true until it is first
	/// set to false.
	/// </summary>
	public static bool SndMusic
	{
		get{ return PlayerPrefs.GetInt("Player_Music",1) == 1;}
		set{ PlayerPrefs.SetInt ("Player_Music", value ? 1 : 0);}
	}
	public static bool SndEffect
	{
		get{ return PlayerPrefs.GetInt("Player_Effect",1) == 1;}
		set{ PlayerPrefs.SetInt ("Player_Effect", value ? 1 : 0);}
	}
	public static bool SndVoice
	{
		get{ return PlayerPrefs.GetInt("Player_Voice",1) == 1;}
		set{ PlayerPrefs.SetInt ("Player_Voice", value ? 1 : 0);}
	}
	public static bool TargetBall
	{
		get{ return PlayerPrefs.GetInt("Target_Ball",1) == 1;}
		set{ PlayerPrefs.SetInt ("Target_Ball", value ? 1 : 0);}
	}

	public static string LastLogin{
		get{return PlayerPrefs.GetString("Last_Login");}
		set{ PlayerPrefs.SetString ("Last_Login", value);}
	}
	public static string UDID{
		get{
			// The stored value wins, so the identifier is computed at most once per PlayerPrefs
			// store.
			string sDevice = PlayerPrefs.GetString("PoolGame_UDID");
			if (string.IsNullOrEmpty(sDevice)){
				sDevice = SystemInfo.deviceUniqueIdentifier;
				// If the device identifier equals either constant, a hash of the current DateTime
				// ticks replaces it.
				if(sDevice == UDID1 || sDevice == UDID2)
				{
					sDevice = Helper.MD5(DateTime.Now.Ticks.ToString());
				}
				// The chosen source is hashed again before it is stored, so the cached value is
				// always an MD5 result.
				sDevice = Helper.MD5(sDevice);
				PlayerPrefs.SetString("PoolGame_UDID", sDevice);
			}
			return sDevice;
		}
	}

	public static bool AutoUpdate{
		get{return PlayerPrefs.GetInt("Auto_Apk",1) == 1;}
		set{PlayerPrefs.SetInt("Auto_Apk",value?1:0);}
	}

	public static int UserMid{
		get{return PlayerPrefs.GetInt("Last_Mid",0);}
		set{PlayerPrefs.SetInt("Last_Mid",value);}
	}

	/// <summary>
	/// The key depends on UserMid, so UserMid 42 reads "Last_Money_42". The long is stored as a
	/// string, and Convert.ToInt64 throws if the stored text is not a valid number.
	/// </summary>
	public static long UserMoney{
		get{return Convert.ToInt64(PlayerPrefs.GetString("Last_Money_" + UserMid, "0"));}
		set{PlayerPrefs.SetString("Last_Money_" + UserMid, value.ToString());}
	}

	public static string UserOtherInfo{
		get{return PlayerPrefs.GetString("Last_User_Info_" + UserMid,string.Empty);}
		set{PlayerPrefs.SetString("Last_User_Info_" + UserMid, value);}
	}

	public static string UserStandAloneData{
		get{return PlayerPrefs.GetString("Last_StandAlone_" + UserMid, string.Empty);}
		set{PlayerPrefs.SetString("Last_StandAlone_" + UserMid, value);}
	}

	/// <summary>
	/// The phone login keys have no UserMid suffix, so every player on the device shares them.
	/// </summary>
	public static string UserPhoneAccount{
		get{return PlayerPrefs.GetString("Last_Phone_Login_Account",string.Empty);}
		set{PlayerPrefs.SetString("Last_Phone_Login_Account", value);}
	}

	public static string UserPhonePassword{
		get{return PlayerPrefs.GetString("Last_Phone_Login_Password",string.Empty);}
		set{PlayerPrefs.SetString("Last_Phone_Login_Password", value);}
	}
}
