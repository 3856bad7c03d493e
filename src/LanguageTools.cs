using I2.Loc;

/// <summary>
/// Translates through I2 Localization.
/// </summary>
public static class LanguageTools
{
    /// <summary>
    /// The term's text, or the text itself when it is no term (bulletin text may be plain text).
    /// The flags are I2's translation options (right-to-left fixing, parameters), which the English
    /// terms never need.
    /// </summary>
    public static string Translate(string text, bool fixForRTL = true, bool ignoreRTLNumbers = false, bool applyParameters = false)
    {
        return ScriptLocalization.Get(text) ?? text;
    }
}
