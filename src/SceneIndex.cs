/// <summary>
/// Game scenes as numeric indices, from loading at 0 to offline hall at 3.
/// </summary>
public enum SceneIndex
{
    GameLoad = 0,
    GameHall = 1,
    GamePlay = 2,
    GameOffLineHall = 3
}
