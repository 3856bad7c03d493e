/// <summary>
/// The player's currencies, by the names the store and player data write.
/// </summary>
public enum CurrencyType
{
    Gold,
    Gems,
}
