using System;
using System.Collections.Generic;

namespace GA.PopupChestUnlock
{
    /// <summary>
    /// One reward of a chest: an amount of an item in a category.
    /// </summary>
    [Serializable]
    public class ChestRewardItem
    {
        public string category;
        public string itemId;
        public int amount;
    }

    /// <summary>
    /// What the chest unlock window opens with: the chest type and its rewards.
    /// </summary>
    [Serializable]
    public class UnlockBundle
    {
        public string type;
        public List<ChestRewardItem> rewardList;

        public UnlockBundle(string type, List<ChestRewardItem> rewardList)
        {
            this.type = type;
            this.rewardList = rewardList;
        }
    }
}
