// Stand-in for NGUI 2.x UISlicedSprite: holds only what the game calls.

/// <summary>
/// A sprite drawn in nine slices; with nothing drawn it is a plain UISprite.
/// </summary>
public class UISlicedSprite : UISprite
{
}
