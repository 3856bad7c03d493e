/*
 * Singleton that survives scene loads and exposes the UI managers, canvas, camera, popup manager
 * and effect pool assigned in the inspector. The first instance to run Awake becomes Get, and any
 * later instance destroys its own GameObject. Ready becomes true once that first Awake has run.
 */
using UnityEngine;
using System;
using Prirofen.Core;
using UnityEngine.UI;

namespace Prirofen.Framework
{
    public class V2Game : MonoBase
    {
        public const string DEBUG_PREF = "DEBUG_PREF";

        static V2Game instance = null;

        [SerializeField]
        private UiManager uiScene;
        [SerializeField]
        private UiManager uiOverlay;
        [SerializeField]
        private RectTransform uiEffects;
        [SerializeField]
        private Image bgImage;
        [SerializeField]
        private GameObject skyboxUI;
        [SerializeField]
        private PopupManager popupManager;
        [SerializeField]
        private ObjectPool effectPool;
        [SerializeField]
        private Camera uiCamera;
        [SerializeField]
        private Canvas mainCanvas;
        /// <summary>
        /// This field is a RectTransform even though its name matches the UnityEngine Canvas type,
        /// and no public property exposes it.
        /// </summary>
        [SerializeField]
        private RectTransform Canvas;

        public int CurrentTutorialStage = 0;

        public DateTime BuildDate { get; private set; }
        public string BuildDateText { get; private set; }

        /// <summary>
        /// Ready is false before the first Awake, so code running in other Awake methods may get
        /// null from Get, depending on execution order.
        /// </summary>
        public static bool Ready { get { return instance != null; } }

        public static V2Game Get { get { return instance; } }

        public UiManager UiScene { get { return uiScene; } }

        public UiManager UiOverlay { get { return uiOverlay; } }

        public RectTransform UiEffects { get { return uiEffects; } }

        public Image BgImage { get { return bgImage; } }

        public GameObject SkyboxUI { get { return skyboxUI; } }

        public PopupManager Popup { get { return popupManager; } }

        public ObjectPool EffectPool { get { return effectPool; } }

        public Camera UiCamera { get { return uiCamera; } }

        public Canvas MainCanvas { get { return mainCanvas; } }

        void OnGUI()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            // A duplicate, for example one created by reloading the scene that holds this object,
            // is destroyed so that Get keeps pointing at the first instance.
            if (instance == null)
            {
                DontDestroyOnLoad(gameObject);
                instance = this;
            }
            else
            {
                DestroyObject(gameObject);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        protected override void Start()
        {
            base.Start();
        }

        void OnApplicationPause(bool pauseStatus)
        {
        }

        void Update()
        {
            if (Input.GetKey(KeyCode.Escape))
            {
            }
        }
    }
}
