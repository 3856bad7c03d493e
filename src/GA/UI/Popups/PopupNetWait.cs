/*
 * Waiting popup with a time limit. Start finds the PopupObserver in a parent and, when the global
 * netWaitLifeTime is positive, starts RunLifeTime. On timeout it counts a data retrieval error and
 * either hides the popup or, at the configured maximum, destroys the GameManager object and shows
 * the restart modal. Disabling this component or calling DestroyMe destroys the parent object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using GA;
using GA.UI;
using GA.Modules;

namespace GA.UI.Popups
{
    public class PopupNetWait : MonoBase
    {

        /// <summary>
        /// element
        /// </summary>
        private PopupObserver popupObserver;
        
        // Use this for initialization
        protected override void Start()
        {
            base.Start();
            popupObserver = GetComponentInParent<PopupObserver>();
            if (MonoSingleton<GSGANet>.Get.globalSettings.netWaitLifeTime > 0)
            {
                StartCoroutine(RunLifeTime());
            }
        }
        
        IEnumerator RunLifeTime()
        {
            yield return new WaitForSeconds(MonoSingleton<GSGANet>.Get.globalSettings.netWaitLifeTime);

            GSGANet.DataRetreivalErrors++;
            // A shared static count that is not reset here: with maxDataErrorCount 3, the third
            // timeout triggers the restart, and a maximum of 0 turns the restart off.
            if (GSGANet.DataRetreivalErrors >= MonoSingleton<GSGANet>.Get.globalSettings.maxDataErrorCount
                && MonoSingleton<GSGANet>.Get.globalSettings.maxDataErrorCount > 0)
            {
                Destroy(MonoSingleton<GameManager>.Get.gameObject);
                MonoSingleton<DoozyHelper>.Get.ShowModalWindow("PopupRestartClient");
            }
            else
            {
                popupObserver.element.Hide();
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            Destroy(gameObject.transform.parent.gameObject);
        }

        /// <summary>
        /// DestroyMe
        /// </summary>
        public void DestroyMe()
        {
            Destroy(gameObject.transform.parent.gameObject);
        }
    }
}
