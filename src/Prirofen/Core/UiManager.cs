/*
 * Opens screens from Resources under ui/ and keeps a back stack of screen names with their open
 * data. OpenUI clears the stack for backBlock screens, pushes the screen unless it sets
 * backIgnore, and tracks the instance until its OnDestroyObject fires. It raises UI_OPEN even if
 * the screen's Open throws. Back, which Escape also runs, closes all tracked screens and reopens
 * the previous entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Prirofen.Core
{
    public class UiManager : MonoBase
    {
        public const string UI_BASE_PATH = "ui";

        private List<UiBase> uiList = new List<UiBase>();
        private Stack<KeyValuePair<string, object[]>> uiStack = new Stack<KeyValuePair<string, object[]>>();

        public int BackCount { get { return uiStack.Count; } }

        public string CurrentUiName { get; private set; }

        protected override void Start()
        {
            base.Start();
        }

        public UiBase OpenUI(string name, params object[] data)
        {
            Debug.LogFormat("Opening UI [{0}]", name);

            CurrentUiName = name;

            string path = string.Format("{0}/{1}", UI_BASE_PATH, name);
            UiBase ui = LoadRes<UiBase>(path, true);

            if (ui.backBlock)
            {
                uiStack.Clear();
            }

            if (!ui.backIgnore)
            {
                uiStack.Push(new KeyValuePair<string, object[]>(name, data));
            }

            uiList.Add(ui);

            ui.OnDestroyObject += OnUIClose;

            // The exception is logged and swallowed, so the screen stays listed and stays on the
            // stack.
            try
            {
                ui.Open(data);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }

            GlobalEvent.Invoke("UI_OPEN", name);

            return ui;
        }

        void OnUIClose(MonoBase mb)
        {
            uiList.Remove((UiBase)mb);
        }

        public void Clear()
        {
            foreach (var ui in uiList)
            {
                ui.Close();
            }
        }

        public bool Back()
        {
            // Back needs two entries because the top one is the current screen. For example, with
            // the stack [Home, Shop] both are popped and Home is reopened and pushed again,
            // leaving [Home].
            if (uiStack.Count > 1)
            {
                Clear();
                // remove current ui
                uiStack.Pop();
                // take previous ui
                KeyValuePair<string, object[]> backUi = uiStack.Pop();
                // open previous ui
                OpenUI(backUi.Key, backUi.Value);
                return true;
            }
            return false;
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Back();
            }
        }
    }
}
