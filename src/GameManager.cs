/// <summary>
/// Holds the game's settings.
/// </summary>
public class GameManager : MonoSingleton<GameManager>
{
    public GlobalSettings globalSettings = new GlobalSettings();
}
