using Prirofen.Tools.Gamesparks;
using UnityEngine;
using UnityEngine.UI;

namespace GA
{
    /// <summary>
    /// Counts down to a backend time on its Text, frame by frame, and stops at zero.
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class ChestTimer : MonoBehaviour
    {
        private long endTime;
        private bool running;

        public void startLBTimer(long endTime)
        {
            this.endTime = endTime;
            running = true;
            ShowRemaining();
        }

        void Update()
        {
            if (running)
            {
                ShowRemaining();
            }
        }

        private void ShowRemaining()
        {
            int seconds = Mathf.Max(0, (int)NetTime.NextTimeSeconds(endTime));
            running = seconds > 0;
            GetComponent<Text>().text = string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }
    }
}
