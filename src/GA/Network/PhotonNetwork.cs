using System;
using System.Collections.Generic;

namespace GA.Network
{
    /// <summary>
    /// The room the player is matched into.
    /// </summary>
    public class Room
    {
        public readonly List<GAPlayer> players = new List<GAPlayer>();
        public int MaxPlayers;

        public int PlayerCount { get { return players.Count; } }
    }

    /// <summary>
    /// The game's match network: keeps the room and raises its events when the match server says a
    /// player joined or left. The match server (Photon) is a game's server and is not part of this
    /// build: a run plays its part by calling PlayerJoined and PlayerLeft.
    /// </summary>
    public class PhotonNetwork
    {
        public static readonly PhotonNetwork Instance = new PhotonNetwork();

        public event Action<GAPlayer> OnJoin;
        public event Action<GAPlayer> OnLeave;

        public Room LocalRoom = new Room();

        public void PlayerJoined(GAPlayer player)
        {
            LocalRoom.players.Add(player);
            if (OnJoin != null) OnJoin(player);
        }

        public void PlayerLeft(GAPlayer player)
        {
            LocalRoom.players.Remove(player);
            if (OnLeave != null) OnLeave(player);
        }
    }
}
