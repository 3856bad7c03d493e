/*
 * Base for components that render one post display item; BulletinBox calls SetItem on each linked
 * one.
 */
#region

using UnityEngine;
using Prirofen.Gamesparks.Modules.Bulletin;

#endregion

namespace Prirofen.Social.Bulletin
{
    public abstract class BulletinDisplayItem : MonoBehaviour
    {
        #region Public Interface

        public abstract void SetItem(DisplayItem item);

        #endregion
    }
}
