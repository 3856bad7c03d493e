using System;
using System.Collections.Generic;

namespace GA.Server
{
    /// <summary>
    /// A league of the meta data, with its divisions.
    /// </summary>
    [Serializable]
    public class LeagueType
    {
        public string type;
        public List<DivisionRewards> divisions = new List<DivisionRewards>();
    }

    /// <summary>
    /// The rewards of one division, by rank bracket.
    /// </summary>
    [Serializable]
    public class DivisionRewards
    {
        public string divName;
        public List<LeagueReward> rewardList = new List<LeagueReward>();
    }

    /// <summary>
    /// The rewards for the ranks from top to bottom, both included.
    /// </summary>
    [Serializable]
    public class LeagueReward
    {
        [Serializable]
        public class RankRange
        {
            public int top;
            public int bottom;
        }

        [Serializable]
        public class Item
        {
            public string name;
            public string value;
        }

        public RankRange rewardRange;
        public List<Item> reward = new List<Item>();
    }
}

namespace GA.Server
{
    /// <summary>
    /// A mount's base stats in the meta data.
    /// </summary>
    [Serializable]
    public class MountStats
    {
        public int id;
        public float hp;
    }
}
