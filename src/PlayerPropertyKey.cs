/*
 * Holds the string keys for stored player settings and timers, so that every reader and writer of
 * a setting uses the same key text.
 */
using UnityEngine;

public class PlayerPropertyKey {
    public static readonly string MUSIC_MUTE_KEY = "MusicMuteKey";
    public static readonly string SOUNED_EFFECT_MUTE_KEY = "SoundEffectMuteKey";
    /// <summary>
    /// PipiMap uses this as its RECORD_POS_KEY, the PlayerPrefs float that holds the saved vertical
    /// position of the map container.
    /// </summary>
    public static readonly string MAP_SCROLL_POS_KEY = "MapScrollPosKey";
    public static readonly string GAME_STORY_LINE_KEY = "GameStoryLineKey";
	public static readonly string HEART_COUNT_DOWN_TIME_KEY = "HeartCountDownTimeKey";
	public static readonly string LUCKRoll_COUNT_DOWN_TIME_KEY = "LuckyRollCountDownTimeKey";
	public static readonly string LUCKRoll_COUNT_DOWN_OVER_KEY = "LuckyRollCountDownOverKey";
	public static readonly string DISCOUNT_INFO_OVERTIME_KEY = "DiscountInfoOverTimeKey";
	public static readonly string DISCOUNT_INFO_COUNTDOWN_KEY = "DiscountInfoCountDownKey";
	public static readonly string FROM_PUSH_LANCHER_KEY = "FromPushTypeKey";
}
