/// <summary>
/// Kinds of the scrolling game tip, for PublishUISetting.gameTipsShow: each is the index of the
/// tip's icon in GameTips.
/// </summary>
public class GameTipsView
{
	public static class AnimType
	{
		/// <summary>A notice for the whole hall ("userLogin" icon).</summary>
		public const int GLOAB_TIPS = 15;
	}

	public enum MsgType
	{
		/// <summary>Real-name check passed ("taskComplete" icon).</summary>
		SHENFEN = 16,
		/// <summary>Real-name check failed ("shoot-wrong" icon).</summary>
		CHENGJI = 4
	}
}
