/// <summary>Scenes the loading mask leads to (PublishUISetting.SceneLoadStart).</summary>
public class LoadingMaskView
{
	/// <summary>From the hall into a game: the game scene.</summary>
	public static int GAME_FOR_HALL = (int)SceneIndex.GamePlay;
}
