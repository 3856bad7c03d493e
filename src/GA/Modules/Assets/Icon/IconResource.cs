using System;
using System.Collections.Generic;
using UnityEngine;

namespace GA.Modules.Assets.Icon
{
    /// <summary>
    /// An asset that lists icons by name.
    /// </summary>
    public class IconResource : ScriptableObject
    {
        [Serializable]
        public class Item
        {
            public string name;
            public Sprite image;
        }

        public List<Item> items = new List<Item>();
    }
}
