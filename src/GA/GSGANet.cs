using System;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Core;
using UnityEngine;

namespace GA
{
    /// <summary>
    /// The game's link to its backend: signs the device in, loads the player document and the meta
    /// data, then tells the scripts that the backend is ready. Every script message from the server
    /// is posted on the event bus under its ext code, with its data as JSON text.
    /// </summary>
    public class GSGANet : MonoSingleton<GSGANet>
    {
        /// <summary>
        /// Data requests that failed to come back in time.
        /// </summary>
        public static int DataRetreivalErrors;

        /// <summary>
        /// The game's settings: the same object as GameManager's.
        /// </summary>
        public GlobalSettings globalSettings
        {
            get { return GameManager.Get.globalSettings; }
        }

        protected override void Start()
        {
            base.Start();
            ScriptMessage.Listener += PostScriptMessage;
            new DeviceAuthenticationRequest().SetDeviceId(SystemInfo.deviceUniqueIdentifier).Send(response =>
            {
                if (response.HasErrors)
                {
                    Debug.LogError("GSGANet: device authentication failed " + response.JSONString);
                    return;
                }
                GSAccount.SetAuthentication(response);
                LoadPlayer();
            });
        }

        protected override void OnDestroy()
        {
            ScriptMessage.Listener -= PostScriptMessage;
            base.OnDestroy();
        }

        private void LoadPlayer()
        {
            new LogEventRequest_retrieve_player_bundle().Send(bundle =>
            {
                if (bundle.HasErrors)
                {
                    Debug.LogError("GSGANet: player bundle failed " + bundle.JSONString);
                    return;
                }
                PlayerCloud.Load(bundle.ScriptData);
                new LogEventRequest_retrieve_meta_data().Send(meta =>
                {
                    if (meta.HasErrors)
                    {
                        Debug.LogError("GSGANet: meta data failed " + meta.JSONString);
                        return;
                    }
                    MetaCloud.Load(meta.ScriptData);
                    GA.Modules.Store.StoreModule.ReloadStore();
                    Notification.Post("SET_GAMESPARKS_LISTENERS");
                    Notification.Post("CONNECT_LOGINSUCCESS");
                });
            });
        }

        /// <summary>
        /// Runs the action for a reply that carries no error.
        /// </summary>
        public static void ResponseVersionHandler(GSTypedResponse response, Action action)
        {
            if (response.HasErrors)
            {
                Debug.LogError("GSGANet: error reply " + response.JSONString);
                return;
            }
            action();
        }

        private static void PostScriptMessage(ScriptMessage message)
        {
            if (message.ExtCode == null) return;
            Notification.Post(message.ExtCode, message.Data != null ? message.Data.JSON : null);
        }
    }
}
