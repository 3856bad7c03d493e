/*
 * Base class for popup windows. Awake records the starting scale. OpenPopup stores its data in
 * paramData for subclasses and moves State from Opening to Open one frame later. PopupManager
 * subscribes to OnDestroyObject to learn when a popup is gone.
 */
using UnityEngine;
using System.Collections;

namespace Prirofen.Core
{
    public class PopupBase : MonoBase
    {
        [SerializeField]
        private bool stopBackClose = false;
        public bool StopBackClose
        {
            set { stopBackClose = value; }
            get { return stopBackClose; }
        }

        public enum PopState
        {
            Opening,
            Open,
            Closing,
        }
        public PopState State { get; private set; }

        private Vector3 startScale;

        protected object[] paramData;


        protected override void Awake()
        {
            base.Awake();
            startScale = transform.localScale;
        }

        public bool IsReady()
        {
            return State == PopState.Open;
        }

        public virtual void OpenPopup(params object[] data)
        {
            State = PopState.Opening;
            // The coroutine's first step runs right away but yields before setting Open, so
            // paramData is already assigned by the time IsReady returns true.
            StartCoroutine(OpenUi());
            paramData = data;
        }

        /// <summary>
        /// Scales from startScale by the curve value at elapsed/time, or at 1 minus that when
        /// reverse is set. For example, with time 0.3 and 0.1s elapsed it samples about 0.33, or
        /// 0.67 when reversed.
        /// </summary>
        IEnumerator AnimUi(AnimationCurve anim, bool reverse, float time)
        {
            float elapsed = 0.0f;
            while (elapsed < time)
            {
                elapsed += Time.unscaledDeltaTime;
                var pct = elapsed / time;
                pct = reverse ? 1.0f - pct : pct;
                float scale = anim.Evaluate(pct);
                transform.localScale = startScale * scale;
                yield return null;
            }
        }

        IEnumerator OpenUi()
        {
            yield return null;
            State = PopState.Open;
        }

        IEnumerator CloseUi()
        {
            yield return null;
            Destroy(gameObject);
        }
        public virtual void Close()
        {
            // Closing an inactive popup does nothing, so it is not destroyed and stays in any
            // manager's list.
            if (isActiveAndEnabled)
            {
                Destroy(gameObject);
            }
        }
    }
}
