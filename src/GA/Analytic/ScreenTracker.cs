namespace GA.Analytic
{
    /// <summary>
    /// Follows the screens UiManager opens: currentScreen is the name of the one opened last.
    /// </summary>
    public class ScreenTracker : MonoBase
    {
        public static string currentScreen;

        protected override void Awake()
        {
            base.Awake();
            AddListener("UI_OPEN", info => currentScreen = info.Get<string>(0));
        }
    }
}
