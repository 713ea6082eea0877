using SolneDex.Core;
using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// The game's bridge to the device for pushes and the network.
    /// </summary>
    public static class AN_GamePushProxy
    {
        /// <summary>
        /// Starts the countdown of a push: 1 is the lucky roll, the only one the game has.
        /// </summary>
        public static void StartCountdown(int pushType)
        {
            if (pushType == 1)
                LocalPushManager.Instance.StartLuckyRollCountDown();
            else
                Debug.LogWarning("No countdown for push type " + pushType);
        }

        public static bool IsConnectToNet()
        {
            return SolneDex.Advertisement.Utils.IsConnectToNetwork();
        }
    }
}
