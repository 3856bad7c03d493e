/*
 * Drives the match start banner and countdown from Photon matchmaking and room events. Prepare,
 * cancel, join and leave handlers show or hide the Popup/GameStarting element by name and set
 * countTime. OnOpen reads the localized banner format, marks the popup open, sends the battle
 * screen event and notifications and starts Count, which rewrites the banner each second and then
 * loads MatchLoadingScene. Close and OnDisable clear the flag and stop the countdown; OnDestroy
 * drops all four subscriptions.
 */
using System.Collections;
using System.Collections.Generic;
using GA;
using GA.Network;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GA
{
    public class PopupGameStarting : MonoBehaviour
    {
        public int timeTextSize = 20;
        public string timeTextColorCode = "FFBE13FF";

        /// <summary>
        /// Seconds for the next countdown: 5 after a prepare event, 10 once a join brings the room
        /// to three or more players.
        /// </summary>
        private int countTime = 5;

        public Text bannerText;

        private string strGameStart;

        private bool opened = false;

        private Coroutine countDownCoroutine;

        void Start()
        {
            bannerText.text = string.Empty;

            PhotonMatchmaking.Instance.OnPrepareToPlay += OnPrepareToPlay;
            PhotonMatchmaking.Instance.OnMatchCancelled += OnMatchCancelled;
            PhotonNetwork.Instance.OnJoin += OnJoinedPlayer;
            PhotonNetwork.Instance.OnLeave += OnLeavedPlayer;
        }

        public void OnOpen()
        {
            strGameStart = I2.Loc.ScriptLocalization.Get("matchmaking/starting_time");
            opened = true;
            DoozyUI.UIManager.SendGameEvent("screen_battle_show");            
            StartCountDownCoroutine();

            Notification.Post("MATCH_SEARCH_FOUND");
            Notification.Post("BUTTON_GROUP_DISABLE", "fulllock");
        }

        public void OnClose()
        {
            Close();
        }

        private void StartCountDownCoroutine()
        {
            StartCountDownCoroutine(countTime);
        }

        private void StartCountDownCoroutine(int time)
        {
            StopCountDownCoroutine();

            // Started by name, so OnLeavedPlayer can also stop it with StopCoroutine("Count").
            countDownCoroutine = StartCoroutine("Count", time);

        }

        private void StopCountDownCoroutine()
        {
            if (countDownCoroutine != null)
            {
                StopCoroutine(countDownCoroutine);
                countDownCoroutine = null;
            }
        }


        IEnumerator Count(int countTime)
        {
            // time-- sits inside the format call, so the banner shows the value before the
            // decrement: with countTime 5 it shows 5, 4, 3, 2, 1 one second apart, and the scene
            // loads after the fifth wait.
            for (int time = countTime; time > 0;)
            {
                string timeString = string.Format("<color=#{0}><size={1}>{2}</size></color>",
                                                    timeTextColorCode, timeTextSize, Mathf.Max(0, time--));

                // ToUpper runs on the format string before the number tag is inserted at {0}, so
                // the rich text tags keep their case.
                bannerText.text = string.Format(strGameStart.ToUpper(), timeString);

                yield return new WaitForSeconds(1f);
            }

            SceneManager.LoadScene("MatchLoadingScene");

        }

        void OnPrepareToPlay()
        {
            countTime = 5;

            // Before the popup is open a prepare event only shows it; once open it restarts the
            // countdown from 5.
            if (!opened)
            {
                DoozyUI.UIManager.ShowUiElement("Popup/GameStarting");
                return;
            }

            StartCountDownCoroutine();
        }

        void OnJoinedPlayer(GAPlayer player)
        {
            int playerCount = PhotonNetwork.Instance.LocalRoom.PlayerCount;

            if (playerCount >= 3)
            {
                DoozyUI.UIManager.ShowUiElement("Popup/GameStarting");
                countTime = 10;
            }
        }

        void OnLeavedPlayer(GAPlayer player)
        {
            int playerCount = PhotonNetwork.Instance.LocalRoom.PlayerCount;

            if (opened && playerCount < 3)
            {
                StopCoroutine("Count");
                DoozyUI.UIManager.HideUiElement("Popup/GameStarting");
            }
        }

        void OnMatchCancelled()
        {
            DoozyUI.UIManager.HideUiElement("Popup/GameStarting");
        }

        /// <summary>
        /// Stops the countdown; the popup keeps listening, so a later match opens it again.
        /// </summary>
        void Close()
        {
            opened = false;
            StopCountDownCoroutine();
        }

        void OnDisable()
        {
            Close();
        }

        /// <summary>
        /// Unsubscribes from every network event once the popup is gone.
        /// </summary>
        void OnDestroy()
        {
            PhotonNetwork.Instance.OnJoin -= OnJoinedPlayer;
            PhotonNetwork.Instance.OnLeave -= OnLeavedPlayer;
            PhotonMatchmaking.Instance.OnPrepareToPlay -= OnPrepareToPlay;
            PhotonMatchmaking.Instance.OnMatchCancelled -= OnMatchCancelled;
        }
    }
}
