// Stand-in for NGUI 2.x UIFilledSprite: holds only what the game calls.

/// <summary>
/// A sprite drawn up to fillAmount (held by UISprite).
/// </summary>
public class UIFilledSprite : UISprite
{
}
