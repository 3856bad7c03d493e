using System;

/// <summary>
/// Holds the game's settings, and the action to try again after a failure.
/// </summary>
public class GameManager : MonoSingleton<GameManager>
{
    public GlobalSettings globalSettings = new GlobalSettings();

    public Action tryAgainCallback;

    public GA.Analytic.AnalyticManager analyticManager = new GA.Analytic.AnalyticManager();

    public ProductionInfo.DevMode GetDevMode()
    {
        return globalSettings.devMode;
    }
}
