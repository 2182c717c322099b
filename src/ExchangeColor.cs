using UnityEngine;

/// <summary>
/// 修改颜色
/// </summary>
public class ExchangeColor
{
	/// <summary>
	/// 草绿色
	/// </summary>
	public static Color GRASS_GREEN {
		get{return new Color(0f,0.7f,0x51/255f,1f);}
	}
	/// <summary>
	/// 灰色
	/// </summary>
	public static Color GRAY {
		get{ return new Color(0x66/255f,0x66/255f,0x66/255f,1f);}
	}
	/// <summary>
	/// 投影灰色
	/// </summary>
	public static Color SHADOW_GRAY {
		get{ return new Color(0.7f,0.7f,0.7f,1f);}
	}
	
}
