/// <summary>
/// The kind of battle a match is.
/// </summary>
public enum BattleData : byte
{
    None,
    Quick,
    Casual,
    Friends,
}
