/*
 * Static lookups that map platform IDs to logo sprite names, returning empty for unknown IDs, and
 * room IDs to a fee amount.
 */
using UnityEngine;

public class GlobalStaticConfig
{
	public static int GOODSTYPE_CHIP = 1;
	public static int GOODSTYPE_BCCOINS = 2;
	public static string getPlatLogo(int id){
		string str=string.Empty;
		switch (id) {
		case 208:
			str="guestSign";
			break;
		case 209:
			str="91 Logo";
			break;
		case 210:
			str="sina Logo";
			break;
		case 211:
			str="QQ Logo";
			break;
		case 221:
			str="elvevex_logo";
			break;
		}
		return str;
	}

	//房间id转抽水
	public static int fromIdToDichou (int roomid)
	{
		int dt = 0;
		switch (roomid)
		{
          case 1:
			dt = 50;
			break;
          case 2:
			dt = 5000;
			break;
          case 3:
			dt = 10000;
			break;
          case 4:
			dt = 20000;
			break;
          // Unknown room IDs get the same 50 as room 1.
          default:
			dt = 50;
			break;
		}
		return dt;
	}
}
