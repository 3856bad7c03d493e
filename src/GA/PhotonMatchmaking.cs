using System;

namespace GA
{
    /// <summary>
    /// The game's matchmaking: raises its events when the match server prepares or cancels the
    /// match. The match server (Photon) is a game's server and is not part of this build: a run
    /// plays its part by calling PrepareToPlay and CancelMatch.
    /// </summary>
    public class PhotonMatchmaking
    {
        public static readonly PhotonMatchmaking Instance = new PhotonMatchmaking();

        public event Action OnPrepareToPlay;
        public event Action OnMatchCancelled;

        public BattleData currentBattleType;

        public void PrepareToPlay()
        {
            if (OnPrepareToPlay != null) OnPrepareToPlay();
        }

        public void CancelMatch()
        {
            if (OnMatchCancelled != null) OnMatchCancelled();
        }
    }

    /// <summary>
    /// A player in the match room.
    /// </summary>
    public class GAPlayer
    {
    }
}
