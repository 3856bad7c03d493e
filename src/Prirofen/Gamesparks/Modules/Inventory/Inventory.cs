using System;
using System.Collections.Generic;

namespace Prirofen.Gamesparks.Modules.Inventory
{
    /// <summary>
    /// One of the player's mounts.
    /// </summary>
    [Serializable]
    public class MountItem
    {
        public string id;
        public int level;
        public int xp;
    }

    /// <summary>
    /// The level a mount has reached.
    /// </summary>
    [Serializable]
    public class MountLevelData
    {
        public string id;
        public int level;
    }

    /// <summary>
    /// An item of the player's inventory, of a type, equipped to whatever it names.
    /// </summary>
    [Serializable]
    public class InventoryItem
    {
        public string id;
        public int type;
        public string equippedTo;
    }

    /// <summary>
    /// The player's items.
    /// </summary>
    public class PlayerInventory
    {
        public List<InventoryItem> items = new List<InventoryItem>();

        /// <summary>
        /// The items equipped to one of the names, of one of the types.
        /// </summary>
        public List<InventoryItem> GetItems(string[] names, int[] typeFilter)
        {
            return items.FindAll(item => Array.IndexOf(names, item.equippedTo) >= 0 && Array.IndexOf(typeFilter, item.type) >= 0);
        }
    }
}
