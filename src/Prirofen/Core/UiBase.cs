/*
 * Base class for UI screens that UiManager loads. Awake caches the RectTransform, Open receives
 * the opening data, and Close destroys the object. The backBlock and backIgnore flags control how
 * UiManager's back stack treats the screen.
 */
using UnityEngine;

namespace Prirofen.Core
{
    public class UiBase : MonoBase
    {
        public RectTransform Rect { get; private set; }

        public bool backBlock = false;
        public bool backIgnore = false;

        public void SetRectZero()
        {
            Rect.offsetMin = Vector2.zero;
            Rect.offsetMax = Vector2.zero;
        }

        protected override void Awake()
        {
            base.Awake();
            Rect = GetComponent<RectTransform>();
        }

        public virtual void Open(params object[] data) { }

        public virtual void Close()
        {
            Destroy(gameObject);
        }
    }
}
