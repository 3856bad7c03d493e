/// <summary>
/// What kind of build the game is.
/// </summary>
public class ProductionInfo
{
    public enum DevMode
    {
        Normal,
        Beta,
        Development,
    }
}
