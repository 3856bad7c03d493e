/*
 * Dims the screen behind popups by fading its Image between the colour set in the editor and
 * transparent white. Each fade takes 0.2 seconds of unscaled time, so it still runs when timeScale
 * is zero. Show and Hide first stop any running fade and animate only when the image's enabled
 * state has to change. ForceShow and ForceHide jump straight to the end state, and OnClick raises
 * POPUP_STACK_POP.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace Prirofen.Core
{
    [RequireComponent(typeof(Image))]
    public class UiBlock : MonoBase
    {
        private const float ANIM_TIME = 0.2f;

        private Image img;

        private Color c1;
        private Color c2;

        protected override void Awake()
        {
            base.Awake();
            img = GetComponent<Image>();
            c1 = img.color;
            c2 = new Color(1, 1, 1, 0);
            // Because the image starts disabled, the first Show fades in instead of snapping.
            img.enabled = false;
        }

        IEnumerator ShowAnim()
        {
            img.enabled = true;
            img.color = c2;
            float t = 0f;
            while (t < ANIM_TIME)
            {
                // Lerp reads t before it is advanced, so the loop ends short of full colour and
                // ForceShow then sets the exact end colour.
                img.color = Color.Lerp(c2, c1, t / ANIM_TIME);
                t += Time.unscaledDeltaTime;
                yield return null;
            }
            ForceShow();
        }

        IEnumerator HideAnim()
        {
            float t = 0f;
            while (t < ANIM_TIME)
            {
                img.color = Color.Lerp(c1, c2, t / ANIM_TIME);
                t += Time.unscaledDeltaTime;
                yield return null;
            }
            ForceHide();
        }

        public void ForceShow()
        {
            img.enabled = true;
            img.color = c1;
        }

        public void ForceHide()
        {
            img.enabled = false;
        }

        public void Show()
        {
            StopAllCoroutines();
            // If the image is still enabled, for example during a fade-out that was just stopped,
            // ForceShow restores full colour at once.
            if (!img.enabled)
            {
                StartCoroutine(ShowAnim());
            }
            else
            {
                ForceShow();
            }
        }

        public void Hide()
        {
            StopAllCoroutines();
            if (img.enabled)
            {
                StartCoroutine(HideAnim());
            }
            else
            {
                ForceHide();
            }
        }

        public void OnClick()
        {
            GlobalEvent.Invoke("POPUP_STACK_POP");
        }
    }
}
