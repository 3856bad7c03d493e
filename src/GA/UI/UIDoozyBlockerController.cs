using System.Collections.Generic;
using DoozyUI;

namespace GA.UI
{
    /// <summary>
    /// Keeps the modal windows that are open now.
    /// </summary>
    public class UIDoozyBlockerController : MonoSingleton<UIDoozyBlockerController>
    {
        public List<UIElement> openedList = new List<UIElement>();
    }
}
