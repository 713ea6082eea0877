using UnityEngine;

namespace SolneDex.Core
{
    /// <summary>
    /// Local notifications. It runs the lucky-roll countdown, kept in PlayerPrefs across starts; when
    /// it ends the lucky roll is ready again and the notification is posted (to the log: no push
    /// service is in the game's files).
    /// </summary>
    public class LocalPushManager : SystemService
    {
        private const float LUCKY_ROLL_COUNT_DOWN_SECONDS = 4 * 3600;

        /// <summary>
        /// Set by a hidden gesture for taking screenshots: every level shows open.
        /// </summary>
        public static bool isScreenSnapShotMode;

        public bool isLuckyRollCountDownning;

        private float _luckyRollCountDown;

        public static LocalPushManager Instance
        {
            get { return SingletonMonoBehavior<LocalPushManager>.Instance; }
        }

        private void Awake()
        {
            _luckyRollCountDown = PlayerPrefs.GetFloat(PlayerPropertyKey.LUCKRoll_COUNT_DOWN_TIME_KEY, 0f);
            isLuckyRollCountDownning = _luckyRollCountDown > 0f;
        }

        public void StartLuckyRollCountDown()
        {
            _luckyRollCountDown = LUCKY_ROLL_COUNT_DOWN_SECONDS;
            isLuckyRollCountDownning = true;
            PlayerPrefs.SetFloat(PlayerPropertyKey.LUCKRoll_COUNT_DOWN_TIME_KEY, _luckyRollCountDown);
        }

        private void Update()
        {
            if (!isLuckyRollCountDownning)
                return;

            _luckyRollCountDown -= Time.unscaledDeltaTime;
            if (_luckyRollCountDown > 0f)
            {
                PlayerPrefs.SetFloat(PlayerPropertyKey.LUCKRoll_COUNT_DOWN_TIME_KEY, _luckyRollCountDown);
                return;
            }
            isLuckyRollCountDownning = false;
            PlayerPrefs.DeleteKey(PlayerPropertyKey.LUCKRoll_COUNT_DOWN_TIME_KEY);
            Debug.Log("Local push: the lucky roll is ready");
        }
    }
}
