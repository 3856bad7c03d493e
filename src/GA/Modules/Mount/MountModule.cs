/*
 * Defines the serializable mount configuration shapes and a module that applies mount updates
 * pushed from the server and computes mount stats. On Start the module listens for
 * "data_update_infoandlevelinfo". Each such event carries a JSON string in argument 0, which is
 * parsed into a mount item and a level record. Both are written into PlayerCloud, and then
 * "UPDATE_ITEM" is posted with the mount item. The calculation helpers are static and stateless
 * apart from the PlayerCloud and MetaCloud lookups. Max HP grows by multiplying the base hp by the
 * configured levelFactor once per level.
 */
using System.Collections.Generic;
using UnityEngine;
using GA;
using GA.Modules;
using LitJson;
using Prirofen.Gamesparks.Modules.Inventory;
using GS = GameSparks.Api;

using GA.Db;
using MyPlayer = GA.PlayerCloud;

namespace GA.Modules.Mount
{
    [System.Serializable]
    public class MountConfigData
    {
        [SerializeField]
        public double version;
        [SerializeField]
        public int maxLevel;
        [SerializeField]
        public double levelFactor;

        [SerializeField]
        public List<StartingMountData> startMounts;

        [SerializeField]
        public List<int> TotalXpAtLevel;
        [SerializeField]
        public List<int> GoldToLevelUp;
        [SerializeField]
        public List<int> CardsToLevelUp;
        [SerializeField]
        public List<int> TotalGoldNeeded;

        [SerializeField]
        public List<string> MountDataUpdate;
        [SerializeField]
        public List<string> SkillDataUpdate;

    }

    [System.Serializable]
    public class StartingMountData
    {
        [SerializeField]
        public string id;
        [SerializeField]
        public int level;
        [SerializeField]
        public int xp;
	}
	public class MountModule : MonoBase
	{
		/// <summary>
		/// this module is responsible for all things related to mounts. 
		/// it will be a way for other parts of the game to access mounts without direct refrence to the cloud or anything else
		/// </summary>

        [System.Serializable]
        private class UpdateDataObject{
            /// <summary>
            /// JsonUtility matches JSON keys to field names, so the incoming message must use the
            /// keys mountData and mountLevelData. The class must stay [Serializable] for
            /// JsonUtility to fill it.
            /// </summary>
            public MountItem mountData;
            public MountLevelData mountLevelData;
        }

		protected override void Start()
		{
			// The base Start runs first, so the listener is registered after MonoBase has done its
			// own setup.
			base.Start();
			//movetoNotification System (for GS script events)
            AddListener("data_update_infoandlevelinfo", MountInfoUpdate);
		}

        public static void MountInfoUpdate(EventInfo info)
        {
			string message = info.Get<string> (0);
			UpdateDataObject mountData = JsonUtility.FromJson<UpdateDataObject>(message);
            
            // update the mounts in the mountitems
            PlayerCloud.SetMountItem(mountData.mountData);
            // Both cloud records are written before the notification is posted, so listeners of
            // UPDATE_ITEM read the already-updated state.
            PlayerCloud.SetMountLevelItem(mountData.mountLevelData);
            // update the css
            Notification.Post("UPDATE_ITEM", mountData.mountData );
        }

        #region MountCalculations

        // returns the items equipped from a specific mount. 
        public static List<InventoryItem> GetMountEquipedItems(int mountId, int[] typeFilter = null)
        {
            // The mount id is cast to the MountType enum and its name becomes the inventory key.
            // An id with no named member yields its number as text, for example 7 gives "7".
            string mountString = ((GA.Db.MountType)mountId).ToString();
            // A null filter defaults to the single type 0.
            if( typeFilter == null )
                typeFilter = new int[1] {0};
            return PlayerCloud.Inventory.GetItems(new string[1]{ mountString }, typeFilter);
        }


        /// <summary>
        /// The base hp is truncated to an int before scaling, and the scaled value is truncated
        /// again. For example, hp 100.7, factor 1.1 and level 2 give 100, then 121.000…, then 121.
        /// </summary>
        public static int LevelUpMountMaxHP(int level, int mountId)
        {
            int mountHealth = 0;
            var singleMountStats = MetaCloud.getMountByID(mountId);
            float statValue = singleMountStats.hp;
            mountHealth = (int)statValue;
            mountHealth = (int)compoundScaling(mountHealth, MetaCloud.GetMountModuleInfo().levelFactor, level);
            return mountHealth;
        }

        /// <summary>
        /// Returns statValue times scalingFactor raised to the power level, computed by repeated
        /// multiplication. For example, 50, 1.2 and 3 give 86.4. A level of 0 or below skips the
        /// loop and returns statValue unchanged.
        /// </summary>
        public static double compoundScaling(double statValue, double scalingFactor, int level)
        {
            double outVal = statValue;

            for (int i = 0; i < level; i++)
            {
                outVal = outVal * scalingFactor;
            }

            return outVal;
        }

        /// <summary>
        /// Gives the amount one level adds at this factor. For example, 100 with factor 1.1 gives
        /// about 10.
        /// </summary>
        public static double mountStatLevelGrowth(double statValue, double scalingFactor)
        {
            return statValue * (scalingFactor - 1);
        }

        #endregion MountCalculations
    }

}
