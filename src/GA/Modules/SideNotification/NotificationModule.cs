/*
 * Takes notification events, splits them into a high-priority queue and a low-priority queue, and
 * shows them through DoozyUI only while the active scene is named in the matching scene list. A
 * high message is shown at once if its scene list allows it and no high drain is running;
 * otherwise it waits. A low message is always queued first, and a drain starts if the scene allows
 * it. Each queue is emptied by at most one coroutine at a time, tracked by its handle field, which
 * the coroutine clears when the queue is empty. Scene loads restart draining for whichever lists
 * include the new scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GA;
using System;

using LitJson;
using DoozyUI;
using GA.Modules.Assets.Icon;
using UnityEngine.SceneManagement;

namespace GA.Modules.SideNotification
{
    public class NotificationModule : MonoBase {
        
        public const string EVENT_ID = "NOTIFICATION_MESSAGE";
        /// <summary>
        /// The queues hold the raw JSON text. Each message is parsed again when it is shown.
        /// </summary>
        private List<string> lowPriorityMessageQue;
        private List<string> highPriorityMessageQue;

        /// <summary>
        /// Each handle is non-null while its drain coroutine runs, and it acts as the flag that
        /// stops a second drain from starting.
        /// </summary>
        Coroutine lowCoroutine, highCoroutine;

        /// <summary>
        /// Names are compared exactly with the active scene's name. Start does not create these
        /// lists, so they must be assigned in the inspector.
        /// </summary>
        public List<string> lowPriorityScenes, highPriorityScenes;

        void Start(){
            // The queues are created before the listener is added, so an incoming event never
            // finds a null queue.
            lowPriorityMessageQue = new List<string>();
            highPriorityMessageQue = new List<string>();

            AddListener(EVENT_ID, OnNotification);
        }

        /// <summary>
        /// Notices queued outside a listed scene show once one loads.
        /// </summary>
        void OnLevelWasLoaded(int level)
        {
            // The null checks keep each queue to a single drain coroutine.
            if (InHighPriority() && highCoroutine == null)
            {
                highCoroutine = StartCoroutine(ShowHighPriorityQue());
            }
            if (InLowPriority() && lowCoroutine == null)
            {
                lowCoroutine = StartCoroutine(ShowLowPriorityQue());
            }
        }

        void OnNotification(EventInfo info){
            string message = info.Get<string>(0);
            // A message counts as high priority when its highPriority field is "HIGH".
            bool isHigh = JsonMapper.ToObject<NotificationMessage>(message).highPriority == PriorityLevel.HIGH;
            if (isHigh)
            {
                // While a high drain is running, new high messages join the end of the queue
                // instead of showing out of turn.
                if (InHighPriority() && highCoroutine == null)
                {
                    ShowNotification(message);
                }
                else
                {
                    highPriorityMessageQue.Add(message);
                }
            }
            else
            {
                // Low messages are never shown directly. Even a lone message waits one frame
                // inside the drain coroutine.
                lowPriorityMessageQue.Add(message);
                if (InLowPriority() && lowCoroutine == null)
                {
                    lowCoroutine = StartCoroutine(ShowLowPriorityQue());
                }
            }
        }

        /// <summary>
        /// Called when a notification alert happens
        /// </summary>
        /// <param name="json"></param>
        void ShowNotification(string json)
        {
            NotificationMessage noti = JsonMapper.ToObject<NotificationMessage>(json);
            ShowNotification(noti);
        }

        void ShowNotification(NotificationMessage noti)
        {
            Sprite img = null;
            IconResource.Item iconItem;

            // The icon is looked up by the message's icon name. When nothing is found, a null
            // sprite is passed to DoozyUI.
            iconItem = MonoSingleton<IconResourceContainer>.Get.GetItem(noti.icon, null);

            if (iconItem != null)
            {
                img = iconItem.image;
            }

            DoozyUI.UIManager.ShowNotification(noti.prefab, 
                                                noti.lifeTime, 
                                                noti.que, 
                                                noti.title, 
                                                noti.body, 
                                                img);
        }
   
  
        bool InHighPriority(){
            // FindIndex returns -1 when no listed name matches, so the check is true only for an
            // exact, case-sensitive match.
            return highPriorityScenes.FindIndex(x => x.Equals(SceneManager.GetActiveScene().name)) >= 0;
        }

        /// <summary>
        /// Checks to see if the current scene is a low priorty scene
        /// </summary>
        /// <returns></returns>
        bool InLowPriority()
        {
            return lowPriorityScenes.FindIndex(x => x.Equals(SceneManager.GetActiveScene().name)) >= 0;
        }
   
        IEnumerator ShowLowPriorityQue(){

            // The first yield delays the first message by one frame.
            yield return null;
            while (lowPriorityMessageQue.Count > 0)
            {
                string json = lowPriorityMessageQue[0];
                ShowNotification(json);
                // The message is removed only after it has been shown, so the queue still holds it
                // during the ShowNotification call.
                lowPriorityMessageQue.RemoveAt(0);
                yield return new WaitForSeconds(2f);

            }

            // Clearing the handle lets OnNotification or OnLevelWasLoaded start a new drain later.
            lowCoroutine = null;
        }

        IEnumerator ShowHighPriorityQue()
        {
            yield return null;
            while (highPriorityMessageQue.Count > 0)
            {
                string json = highPriorityMessageQue[0];
                ShowNotification(json);
                highPriorityMessageQue.RemoveAt(0);
                // The interval is read from the global settings on each pass, so a changed value
                // applies from the next gap.
                yield return new WaitForSeconds(MonoSingleton<GameManager>.Get.globalSettings.notification.interval);
            }
            highCoroutine = null;
        }
    }

    

    /// <summary>
    /// LitJson's JsonMapper fills these public fields by matching JSON keys to the field names.
    /// </summary>
    public class NotificationMessage{
        public string prefab;
        public string icon;
        public string body;
        public string bgColour;
        public string bgImage;
        public string title;
        public string titleColour;
        public string bodyColour;
        public bool que;
        /// <summary>
        /// "HIGH" or "LOW", as in PriorityLevel.
        /// </summary>
        public string highPriority;
        public float lifeTime;
    }
  
    /// <summary>
    /// Matching is case-sensitive string equality, so "high" counts as low priority.
    /// </summary>
    public class PriorityLevel{
        public const string LOW = "LOW";
        public const string HIGH = "HIGH";
    }
}
