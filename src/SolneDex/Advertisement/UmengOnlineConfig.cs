/*
 * Holds ad settings as static fields and fills them from online JSON parameters, which
 * GetUmengParams fetches by key and UmengJsonParser.getMainParamsByKey flattens into string maps.
 * InitUmengData reads a fixed sequence of keys. It overwrites a default only where a value is
 * present and non-empty, so a later key wins over an earlier one (ad_ids over cn_ad_ids).
 * GetBannerParams and GetGameAdParams use the cn_b_set and cn_ngs_set switches to pick which
 * control key to read, so those switches only take effect after InitUmengData has run.
 * GetBannerItems and GetGameAdItems turn a control map into weighted AdItem lists, and as a side
 * effect they update shared weight arrays, indexes and flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
namespace SolneDex.Advertisement
{
	public class UmengOnlineConfig
	{
		/// <summary>
		/// These network names are also the lookup keys in the control maps and the AdItem.name
		/// values that GetBannerItems and GetGameAdItems produce.
		/// </summary>
		public static readonly string ADMOB = "admob";
		public static readonly string CHARTBOOST = "chartboost";
		public static readonly string MQ = "mq";
		public static readonly string INMOBI = "inmobi";
		public static readonly string FACEBOOK = "facebook";
		public static readonly string VUNGLE = "vungle";
		public static readonly string MOBILECORE = "mobilecore";
		public static readonly string UNITY = "unity";
		public static readonly string SELF = "self";
		/// <summary>
		/// These int flags start at 0, and nothing in this class assigns them.
		/// </summary>
		public static int hasAdmob = 0;
		public static int hasMQ = 0;
		public static int hasInMobi = 0;
		public static int hasFacebook = 0;
		public static int hasVungle = 0;
		public static int hasMobileCore = 0;
		public static int hasCB = 0;
		public static int hasUnity = 0;

		/// <summary>
		/// Set only from the 'check' entry of the "facebook" key in InitUmengData: 1 when check is
		/// 0, otherwise 1 or 0 depending on whether the checked package is installed.
		/// </summary>
		public static int hasFacebookClient = 0;
		/// <summary>
		/// The ID fields stay null until InitUmengData finds a non-empty value for them under
		/// cn_ad_ids or ad_ids.
		/// </summary>
		public static string ID_ADMOB = null;
		public static string ID_ADMOB_FULLSCREEN = null;
		public static string ID_ADMOB_NATIVE = null;
		public static string ID_FB = null;
		public static string ID_FB_FULLSCREEN = null;
		public static string ID_FB_NATIVE = null;
		public static string ID_MQ = null;
		public static string ID_MQ_FULLSCREEN = null;
		public static string APPID_MQ = null;
		/// <summary>
		/// The array fields start as empty arrays rather than null, so readers can use Length
		/// safely until a comma-split value replaces them.
		/// </summary>
		public static string[] ID_INMOBIS = new string[]{ };
		public static string[] ID_CHARTBOST = new string[]{ };
		public static string VUNGLE_ID = null;
		public static string UNITY_ID = null;
		/// <summary>
		/// GetNgsShowOrder compares this against the count N in ngsOrder; nothing in this class
		/// changes it.
		/// </summary>
		public static int ngsTimes = 0;
		/// <summary>
		/// Keyed by show count, taken from the comma list under 'vungle' in GetGameAdItems. The map
		/// is cleared and refilled each time that entry is present.
		/// </summary>
		public static Dictionary<int,string> videoMap = new Dictionary<int, string>();

		/// <summary>
		/// InitUmengData replaces this with the ad_ctrl 'ad_delay' value times 1000, so "5" gives
		/// 5000. A non-numeric value makes Int32.Parse throw, and that throw is not caught there.
		/// </summary>
		public static int ad_delay = 10800000;
		public static bool showStickeez = false;

		public static string push_expire_date = "000000";
		public static int push_interval = 2 * 3600 * 1000;
		public static string splash_expire_date = "000000";

		public static string laucher_action = "action://splash";

		public static string url = string.Empty;

		public static string[] TAG = new string[]{ };

		public static bool isLoadComplete = false;
		public static bool isInitComplete = false;

		/**
		 * 开启／关闭exit退出广告.
		 */
		public static string op_exit = "0";
		/**
		 * 操作员设置banner广告开关.
		 */
		public static string op_mybanner = "0";

		//是否开启splash启动广告
		public static string op_launch = "0";

		// 是否开启国内服务.不开
		public static string cn_b_set = "0";

		//是否开国内的强弹服务
		public static string cn_ngs_set = "0";

		public static bool isShowing_banner = false;
		public static bool banner_auto_smart = false;

		/// <summary>
		/// GetBannerItems and GetGameAdItems set these flags, but only when a 'self' entry is
		/// present. A weight of -1 turns the flag off; any other weight turns it on.
		/// </summary>
		public static bool isSelfBannerOpen = false;//标记自主导流开启
		public static bool isSelfNgsOpen = false;//标记自主导流开启
		/// <summary>
		/// GetBannerItems clamps new values into 30..60; zero or negative input leaves the current
		/// value unchanged.
		/// </summary>
		public static int  mq_delay = 30;

        public static List<AdItem> staticGameAdList = null;
		public static bool isGameRunning = false;

		public static int isNativeWithBanner = 0;
		public static int isNativeWithNgs = 0;//等于1时NGS会不会调用fb原生广告

		public static bool isNativeAdAdmob = false;
		public static AdsNativeType nativeType = AdsNativeType.SQUARE;
		public static uint nativeBgColor = 0xff282828;

		/**
		 * banner广告权重设置
		 */
		public static string[] ID_Banner_AM = new string[]{ };
		public static string[] ID_Banner_FB = new string[]{ };
		/// <summary>
		/// The WG_ arrays hold the comma-split 'admob_list' and 'facebook_list' values from the
		/// banner and ngs control maps.
		/// </summary>
		public static string[] WG_Banner_AM = new string[]{ };
		public static string[] WG_Banner_FB = new string[]{ };
		/// <summary>
		/// -1 means no weight list has arrived yet. The first list moves the index to 0, and
		/// nothing in this class resets it afterwards.
		/// </summary>
		public static int INDEX_Banner_AM = -1;
		public static int INDEX_Banner_FB = -1;
		
		public static string[] ID_Ngs_AM = new string[]{ };
		public static string[] ID_Ngs_FB = new string[]{ };
		public static string[] WG_Ngs_AM = new string[]{ };
		public static string[] WG_Ngs_FB = new string[]{ };
		public static int INDEX_Ngs_AM = -1;
		public static int INDEX_Ngs_FB = -1;

		/// <summary>
		/// Filled from the banner control map's 'ignore' entry as a comma-split list.
		/// </summary>
		public static string[] IGNORE_Banners = new string[]{ };
		public static bool isBannerIgnore = false;


		//返回参数
		public static string GetUmengParams (string key)
		{
			// A new AndroidJavaClass is built on each call. It calls the static getUmengParams on
			// the AdvSDK class in the package named by Utils.ADLIB_PKG_NAME and returns the raw
			// JSON string for the key.
			AndroidJavaClass advSdk = new AndroidJavaClass (Utils.ADLIB_PKG_NAME + ".AdvSDK");
			return advSdk.CallStatic<string> ("getUmengParams", new object[]{ key });
		}

		/// <summary>
		/// Each block fetches and parses its key again. A missing key, non-object JSON or an empty
		/// object leaves that block's fields at their previous values.
		/// </summary>
		public static void InitUmengData ()
		{
			Dictionary<string,string> params_list;

			// Only a trimmed value of exactly "on" opens debug logging. Any other non-empty value
			// sets analytics debug to false, and a missing value changes nothing.
			params_list = UmengJsonParser.getMainParamsByKey ("debug");
			if (params_list != null && params_list.Count > 0) {
				string _value = Utils.TryGetValue (params_list, "debug");
				if (!string.IsNullOrEmpty (_value)) {
					_value = _value.Trim ();
					if (_value == "on") {
						AdCtrDebug.OpenDebug ();
						Analytics.GameAnalyticsManager.SetupDebug (true);
					} else {
						Analytics.GameAnalyticsManager.SetupDebug (false);
					}
				}
			}

			params_list = UmengJsonParser.getMainParamsByKey ("ad_ctrl");
			if (params_list != null && params_list.Count > 0) {
				AdCtrDebug.Log ("get ad_ctrl ok! content=" + params_list.ToString (), AdCtrDebug.AD_DEBUG);
				//设置初始化标记的值
				string _value = Utils.TryGetValue (params_list, "tag");
				if (_value != null) {
					_value = _value.Trim ();
					// Split keeps empty entries, so "a,,b" yields three tags, the middle one
					// empty.
					TAG = _value.Split (',');
				}
				_value = Utils.TryGetValue (params_list, "ad_delay");
				if (_value != null) {
					ad_delay = Int32.Parse (_value) * 1000;
				}
				_value = Utils.TryGetValue (params_list, "stickeez");
				if (_value != null) {						
					// Matched without trimming or lowercasing, so only the exact text "on" enables
					// it.
					showStickeez = _value == "on";
				}
			}
			// ad_ids is read below with the same keys. Any non-empty value there overwrites the
			// one set from cn_ad_ids here.
			params_list = UmengJsonParser.getMainParamsByKey ("cn_ad_ids");
			if (params_list != null && params_list.Count > 0) {
				AdCtrDebug.Log ("get cn_ad_ids ok! content=" + params_list.ToString (), AdCtrDebug.AD_DEBUG);
				//设置admob标记的值
				string _id_admob = Utils.TryGetValue (params_list, "admob");
				if (!String.IsNullOrEmpty (_id_admob)) {
					ID_ADMOB = _id_admob;
				}
				_id_admob = Utils.TryGetValue (params_list, "admob_full");
				if (!String.IsNullOrEmpty (_id_admob)) {
					ID_ADMOB_FULLSCREEN = _id_admob;
				}
				_id_admob = Utils.TryGetValue (params_list, "admob_n");
				if (!String.IsNullOrEmpty (_id_admob)) {
					ID_ADMOB_NATIVE = _id_admob;
				}
				
				//设置facebook标记的值
				string _id_fb = Utils.TryGetValue (params_list, "fb");
				if (!String.IsNullOrEmpty (_id_fb)) {
					ID_FB = _id_fb;
				}
				_id_fb = Utils.TryGetValue (params_list, "fb_f");
				if (!String.IsNullOrEmpty (_id_fb)) {
					ID_FB_FULLSCREEN = _id_fb;
				}
				_id_fb = Utils.TryGetValue (params_list, "fb_n");
				if (!String.IsNullOrEmpty (_id_fb)) {
					ID_FB_NATIVE = _id_fb;
				}
				//设置chartboost标记值
				string _id_chartboost = Utils.TryGetValue (params_list, "chartboost");
				if (!String.IsNullOrEmpty (_id_chartboost)) {
					// A single ID without commas becomes a one-element array.
					ID_CHARTBOST = _id_chartboost.Split (',');
				}
				string _appid_mq = Utils.TryGetValue (params_list, "mq_appid");
				if (!String.IsNullOrEmpty (_appid_mq)) {
					APPID_MQ = _appid_mq;
				}
				string _id_mq = Utils.TryGetValue (params_list, "mq");
				if (!String.IsNullOrEmpty (_id_mq)) {
					ID_MQ = _id_mq;
				}
				string _id_mq_full = Utils.TryGetValue (params_list, "mq_full");
				if (!String.IsNullOrEmpty (_id_mq_full)) {
					ID_MQ_FULLSCREEN = _id_mq_full;
				}
				
				string _id_vungle = Utils.TryGetValue (params_list, "vungle");
				if (!String.IsNullOrEmpty (_id_vungle)) {
					VUNGLE_ID = _id_vungle;
				}
				string _id_unity = Utils.TryGetValue (params_list, "unity");
				if (!String.IsNullOrEmpty (_id_unity)) {
					UNITY_ID = _id_unity;
				}
				//设置inmobi标记的值
				string _id_inmobi = Utils.TryGetValue (params_list, "inmobis");
				if (!String.IsNullOrEmpty (_id_inmobi)) {
					ID_INMOBIS = _id_inmobi.Split (',');
				}
			}

			// Read after cn_ad_ids so that its non-empty values take precedence.
			params_list = UmengJsonParser.getMainParamsByKey ("ad_ids");
			if (params_list != null && params_list.Count > 0) {
				AdCtrDebug.Log ("get ad_ids ok! content=" + params_list.ToString (), AdCtrDebug.AD_DEBUG);
				//设置admob标记的值
				string _id_admob = Utils.TryGetValue (params_list, "admob");
				if (!String.IsNullOrEmpty (_id_admob)) {
					ID_ADMOB = _id_admob;
				}
				_id_admob = Utils.TryGetValue (params_list, "admob_full");
				if (!String.IsNullOrEmpty (_id_admob)) {
					ID_ADMOB_FULLSCREEN = _id_admob;
				}
				
				_id_admob = Utils.TryGetValue (params_list, "admob_n");
				if (!String.IsNullOrEmpty (_id_admob)) {
					ID_ADMOB_NATIVE = _id_admob;
				}
				
				//设置facebook标记的值
				string _id_fb = Utils.TryGetValue (params_list, "fb");
				if (!String.IsNullOrEmpty (_id_fb)) {
					ID_FB = _id_fb;
				}
				_id_fb = Utils.TryGetValue (params_list, "fb_f");
				if (!String.IsNullOrEmpty (_id_fb)) {
					ID_FB_FULLSCREEN = _id_fb;
				}
				_id_fb = Utils.TryGetValue (params_list, "fb_n");
				if (!String.IsNullOrEmpty (_id_fb)) {
					ID_FB_NATIVE = _id_fb;
				}
				//设置chartboost标记值
				string _id_chartboost = Utils.TryGetValue (params_list, "chartboost");
				if (!String.IsNullOrEmpty (_id_chartboost)) {
					ID_CHARTBOST = _id_chartboost.Split (',');
				}
				string _appid_mq = Utils.TryGetValue (params_list, "mq_appid");
				if (!String.IsNullOrEmpty (_appid_mq)) {
					APPID_MQ = _appid_mq;
					
				}
				string _id_mq = Utils.TryGetValue (params_list, "mq");
				if (!String.IsNullOrEmpty (_id_mq)) {
					ID_MQ = _id_mq;
				}
				string _id_mq_full = Utils.TryGetValue (params_list, "mq_full");
				if (!String.IsNullOrEmpty (_id_mq_full)) {
					ID_MQ_FULLSCREEN = _id_mq_full;
				}
				
				string _id_vungle = Utils.TryGetValue (params_list, "vungle");
				if (!String.IsNullOrEmpty (_id_vungle)) {
					VUNGLE_ID = _id_vungle;
				}
				string _id_unity = Utils.TryGetValue (params_list, "unity");
				if (!String.IsNullOrEmpty (_id_unity)) {
					UNITY_ID = _id_unity;
				}
				//设置inmobi标记的值
				string _id_inmobi = Utils.TryGetValue (params_list, "inmobis");
				if (!String.IsNullOrEmpty (_id_inmobi)) {
					ID_INMOBIS = _id_inmobi.Split (',');
				}
			}
			//国际运营开关
			params_list = UmengJsonParser.getMainParamsByKey ("op_ctrl");
			if (params_list != null && params_list.Count > 0) {
				string _op_mybanner = Utils.TryGetValue (params_list, "mybanner");
				if (!String.IsNullOrEmpty (_op_mybanner)) {
					op_mybanner = _op_mybanner;
				}
				string _op_exit = Utils.TryGetValue (params_list, "exit");
				if (!String.IsNullOrEmpty (_op_exit)) {
					op_exit = _op_exit;
				}
				
			}
			//国内banner广告开关
			params_list = UmengJsonParser.getMainParamsByKey ("cn_b_ctrl");
			if (params_list != null && params_list.Count > 0) {
				string _cn_b = Utils.TryGetValue (params_list, "set");
				if (!String.IsNullOrEmpty (_cn_b)) {
					cn_b_set = _cn_b;
				}
			}
			//国内强弹广告开关
			params_list = UmengJsonParser.getMainParamsByKey ("cn_ngs_ctrl");
			if (params_list != null && params_list.Count > 0) {
				string _cn = Utils.TryGetValue (params_list, "set");
				if (!String.IsNullOrEmpty (_cn)) {
					cn_ngs_set = _cn;
				} 
			}

			// C 广告的ID
			params_list = UmengJsonParser.getMainParamsByKey ("banner_ids");
			if (params_list != null && params_list.Count > 0) {
				string admob = Utils.TryGetValue (params_list, "admob");
				if (!String.IsNullOrEmpty (admob)) {
					ID_Banner_AM = admob.Split (',');
				}
				string fb = Utils.TryGetValue (params_list, "fb");
				if (!String.IsNullOrEmpty (fb)) {
					ID_Banner_FB = fb.Split (',');
				}
			}
			params_list = UmengJsonParser.getMainParamsByKey ("ngs_ids");
			if (params_list != null && params_list.Count > 0) {
				string admob = Utils.TryGetValue (params_list, "admob");
				if (!String.IsNullOrEmpty (admob)) {
					ID_Ngs_AM = admob.Split (',');
				}
				string fb = Utils.TryGetValue (params_list, "fb");
				if (!String.IsNullOrEmpty (fb)) {
					ID_Ngs_FB = fb.Split (',');
				}
			}
			params_list = UmengJsonParser.getMainParamsByKey ("facebook");
			if (params_list != null && params_list.Count > 0) {
				string _check = Utils.TryGetValue (params_list, "check");
				if (!String.IsNullOrEmpty (_check)) {
					try {
						// The install check runs before check is parsed, so it happens even when
						// check turns out to be 0 or non-numeric.
						bool _installed = LocalConfiguration.IsInstalledPkg ("com.facebook.katana");
						// A non-numeric check throws here; the catch logs it and hasFacebookClient
						// keeps its earlier value.
						if (Int32.Parse (_check) == 0) {
							hasFacebookClient = 1;
						} else {
							hasFacebookClient = _installed ? 1 : 0;
						}
					} catch (System.Exception _e) {
						AdCtrDebug.Log (" init umeng data error,ex=" + _e.Message, AdCtrDebug.UMENG_DEBUG);
					}
				}
			}
		}

		/// <summary>
		/// Traced by cn_b_set: "0" always reads banner_ctrl; "2" chooses by Utils.IsChinaRange
		/// alone; any other value, such as "1", reads cn_b_ctrl only when Google Play is disabled
		/// and IsChinaRange is true. Each call fetches the JSON again.
		/// </summary>
		public static Dictionary<string,string> GetBannerParams ()
		{
			if (cn_b_set.ToLower () == "0") {
				return UmengJsonParser.getMainParamsByKey ("banner_ctrl");
			}
			if (cn_b_set.ToLower () == "2") {
				if (Utils.IsChinaRange ()) {
					return UmengJsonParser.getMainParamsByKey ("cn_b_ctrl");
				} else {
					return UmengJsonParser.getMainParamsByKey ("banner_ctrl");
				}
			}
			if (!LocalConfiguration.GooglePlayEnable () && Utils.IsChinaRange ()) {
				return UmengJsonParser.getMainParamsByKey ("cn_b_ctrl");
			} else {
				return UmengJsonParser.getMainParamsByKey ("banner_ctrl");
			}
			
		}
		
		/// <summary>
		/// Same selection rule as GetBannerParams, driven by cn_ngs_set, choosing between
		/// ngs_ctrl and cn_ngs_ctrl.
		/// </summary>
		public static Dictionary<string,string> GetGameAdParams ()
		{
			AdCtrDebug.Log ("get game ad service params banner set =" + cn_b_set + " ischina=" + Utils.IsChinaRange () + " googleEnable=" + LocalConfiguration.GooglePlayEnable (), AdCtrDebug.AD_DEBUG);
			// The comparison is exact after lowercasing, so " 0" with a space falls through to the
			// final Google Play test.
			if (cn_ngs_set.ToLower () == "0") {
				return UmengJsonParser.getMainParamsByKey ("ngs_ctrl");
			}
			if (cn_ngs_set.ToLower () == "2") {
				if (Utils.IsChinaRange ()) {
					return UmengJsonParser.getMainParamsByKey ("cn_ngs_ctrl");
				} else {
					return UmengJsonParser.getMainParamsByKey ("ngs_ctrl");
				}
			}
			if (!LocalConfiguration.GooglePlayEnable () && Utils.IsChinaRange ()) {
				return UmengJsonParser.getMainParamsByKey ("cn_ngs_ctrl");
			} else {
				return UmengJsonParser.getMainParamsByKey ("ngs_ctrl");
			}
			
		}
		//返回banner控制参数bean
		public static List<AdItem> GetBannerItems (Dictionary<string,string> paramsList)
		{
			// Returns null when the map is null or empty, or when 'exe' is missing or not
			// on/true/1 (case-insensitive). Otherwise it returns a list, which may be empty.
			if (paramsList != null && paramsList.Count > 0) {
				List<AdItem> list = new List<AdItem> ();
				
				string exe = Utils.TryGetValue (paramsList, "exe");
				
				if (!string.IsNullOrEmpty (exe)) {
					exe = exe.ToLower ();
					if (exe == "on" || exe == "true" || exe == "1") {
						string auto_str = Utils.TryGetValue (paramsList, "auto");
						if (!String.IsNullOrEmpty (auto_str)) {
							// Unlike exe, this value is not lowercased, so "ON" sets smart mode to
							// false.
							banner_auto_smart = (auto_str == "on" || auto_str == "true" || auto_str == "1");
						}
						
						string mq_delay_str = Utils.TryGetValue (paramsList, "mq_delay");
						if (!String.IsNullOrEmpty (mq_delay_str)) {
							// Worked cases: 90 becomes 60, 10 becomes 30, 45 stays 45, and 0 or -5
							// leave mq_delay as it was. Non-numeric text throws, and nothing here
							// catches it.
							int delay = int.Parse (mq_delay_str); 
							if (delay > 60) {
								mq_delay = 60; 
							} else if (delay < 30 && delay > 0) {
								mq_delay = 30; 
							} else if (delay >= 30 && delay <= 60) {
								mq_delay = delay; 
							}
						}
						string ignore_str = Utils.TryGetValue (paramsList, "ignore");
						if (!String.IsNullOrEmpty (ignore_str)) {
							IGNORE_Banners = ignore_str.Split (',');
						}
						string admob_list_Str = Utils.TryGetValue (paramsList, "admob_list");
						if (!String.IsNullOrEmpty (admob_list_Str)) {
							// The index only moves off -1; a later list keeps the existing index
							// even if the new array is shorter.
							if (INDEX_Banner_AM == -1) {
								INDEX_Banner_AM = 0;
							}
							WG_Banner_AM = admob_list_Str.Split (',');
						}
						string facebook_list_Str = Utils.TryGetValue (paramsList, "facebook_list");
						if (!String.IsNullOrEmpty (facebook_list_Str)) {
							if (INDEX_Banner_FB == -1) {
								INDEX_Banner_FB = 0;
							}
							WG_Banner_FB = facebook_list_Str.Split (',');
						}
						// The list order is fixed: admob, facebook, mq, inmobi, self. A weight of
						// -1 leaves a network out, while 0 or any other value keeps it. A
						// non-numeric weight throws.
						string tmp = Utils.TryGetValue (paramsList, ADMOB);
						if (!string.IsNullOrEmpty (tmp)) {
							AdItem item_admob = new AdItem ();
							item_admob.name = ADMOB;
							item_admob.weight = int.Parse (tmp);
							if (item_admob.weight != -1) {
								list.Add (item_admob);
							}
						}
						tmp = Utils.TryGetValue (paramsList, FACEBOOK);
						if (!string.IsNullOrEmpty (tmp)) {
							AdItem item_facebook = new AdItem ();
							item_facebook.name = FACEBOOK;
							item_facebook.weight = int.Parse (tmp);
							if (item_facebook.weight != -1) {
								list.Add (item_facebook);
							}
						}
						tmp = Utils.TryGetValue (paramsList, MQ);
						if (!string.IsNullOrEmpty (tmp)) {
							AdItem item_mq = new AdItem ();
							item_mq.name = MQ;
							item_mq.weight = int.Parse (tmp);
							if (item_mq.weight != -1) {
								list.Add (item_mq);
							}
						}
						tmp = Utils.TryGetValue (paramsList, INMOBI);
						if (!string.IsNullOrEmpty (tmp)) {
							AdItem item_inmobi = new AdItem ();
							item_inmobi.name = INMOBI;
							item_inmobi.weight = int.Parse (tmp);
							if (item_inmobi.weight != -1) {
								list.Add (item_inmobi);
							}
						}
						// When the 'self' key is absent, isSelfBannerOpen keeps whatever value an
						// earlier call left.
						tmp = Utils.TryGetValue (paramsList, SELF);
						if (!string.IsNullOrEmpty (tmp)) {
							AdItem item_self = new AdItem ();
							item_self.name = SELF;
							item_self.weight = int.Parse (tmp);
							if (item_self.weight != -1) {
								list.Add (item_self);
								isSelfBannerOpen = true;
							}
							else {
								isSelfBannerOpen = false;
							}
						}
						return list;
					}
				}
			}
			return null;
		}
		
		//返回强弹广告控制参数bean
		public static List<AdItem> GetGameAdItems (Dictionary<string,string> paramsList)
		{
			// The list is returned only when exe is on/true/1, and every other path returns null.
			// The log line below fires only for a null or empty map.
			List<AdItem> list = new List<AdItem> ();
			if (paramsList != null && paramsList.Count > 0) {
				string exe = Utils.TryGetValue (paramsList, "exe");
				
				if (!string.IsNullOrEmpty (exe)) {
					exe = exe.ToLower ();
					if (exe == "on" || exe == "true" || exe == "1") {
						string admob_list_Str = Utils.TryGetValue (paramsList, "admob_list");
						if (!String.IsNullOrEmpty (admob_list_Str)) {
							if (INDEX_Ngs_AM == -1) {
								INDEX_Ngs_AM = 0;
							}
							WG_Ngs_AM = admob_list_Str.Split (',');
						}
						string facebook_list_Str = Utils.TryGetValue (paramsList, "facebook_list");
						if (!String.IsNullOrEmpty (facebook_list_Str)) {
							if (INDEX_Ngs_FB == -1) {
								INDEX_Ngs_FB = 0;
							}
							WG_Ngs_FB = facebook_list_Str.Split (',');
						}
						// Networks are added in the order admob, mq, chartboost, facebook, inmobi,
						// self. The 'vungle' entry feeds videoMap instead of the list.
						string tmp = Utils.TryGetValue (paramsList, "admob");
						if (!string.IsNullOrEmpty (tmp)) {
							AdItem item_admob = new AdItem ();
							item_admob.name = "admob";
							item_admob.weight = int.Parse (tmp);
							if (item_admob.weight != -1) {
								list.Add (item_admob);
							}
						}
						tmp = Utils.TryGetValue (paramsList, "mq");
						if (!string.IsNullOrEmpty (tmp)) {
							AdItem item_mq = new AdItem ();
							item_mq.name = "mq";
							item_mq.weight = int.Parse (tmp);
							if (item_mq.weight != -1) {
								list.Add (item_mq);
							}
						}
						tmp = Utils.TryGetValue (paramsList, "chartboost");
						if (!string.IsNullOrEmpty (tmp)) {
							AdItem item_chartboost = new AdItem ();
							item_chartboost.name = "chartboost";
							item_chartboost.weight = int.Parse (tmp);
							if (item_chartboost.weight != -1) {
								list.Add (item_chartboost);
							}
						}
						tmp = Utils.TryGetValue (paramsList, "facebook");
						if (!string.IsNullOrEmpty (tmp)) {
							AdItem item_facebook = new AdItem ();
							item_facebook.name = "facebook";
							item_facebook.weight = int.Parse (tmp);
							if (item_facebook.weight != -1) {
								list.Add (item_facebook);
							}
						}
						tmp = Utils.TryGetValue (paramsList, "vungle");
						if (!string.IsNullOrEmpty (tmp)) {
							// For "3,0,5" the map is cleared and then holds 3 and 5, since 0 is
							// skipped. For "3,3" the second Add throws because the key is
							// repeated.
							string[] showTimes = tmp.Split (',');
							videoMap.Clear ();
							foreach (string showTimeStr in showTimes) {
								int showTime = int.Parse (showTimeStr);
								if (showTime > 0) {
									videoMap.Add (showTime, UmengOnlineConfig.VUNGLE);
								}
							}
						}
						
						tmp = Utils.TryGetValue (paramsList, "inmobi");
						if (!string.IsNullOrEmpty (tmp)) {
							AdItem item_inmobi = new AdItem ();
							item_inmobi.name = "inmobi";
							item_inmobi.weight = int.Parse (tmp);
							if (item_inmobi.weight != -1) {
								list.Add (item_inmobi);
							}
						}
						tmp = Utils.TryGetValue (paramsList, SELF);
						if (!string.IsNullOrEmpty (tmp)) {
							AdItem item_self = new AdItem ();
							item_self.name = SELF;
							item_self.weight = int.Parse (tmp);
							// Same rule as the banner path, applied to isSelfNgsOpen.
							if (item_self.weight != -1) {
								list.Add (item_self);
								isSelfNgsOpen = true;
							} else {
								isSelfNgsOpen = false;
							}
						}
					
						return list;
					}
				}
			} else {
				AdCtrDebug.Log ("get game ad items faile ,umeng service is empty", AdCtrDebug.AD_DEBUG);
			}
			return null;
		}
		
		public static bool GetBannerSwitch ()
		{
			// Uses the same map GetBannerParams selects and reports only its exe switch; a missing
			// or empty exe gives false.
			Dictionary<string,string> paramsList = GetBannerParams ();
			if (paramsList != null && paramsList.Count > 0) {
				string exe = Utils.TryGetValue (paramsList, "exe");
				if (!string.IsNullOrEmpty (exe)) {
					exe = exe.ToLower ();
					return (exe == "on" || exe == "true" || exe == "1");
				}
			}
			return false;
		}
		
		/// <summary>
		/// "ngsOrder" has the form "word,N:a,b". While ngsTimes is below N, the result is true only
		/// if word is "ahead". After that, it is true with chance a/(a+b). For example,
		/// "ahead,3:1,2" gives true while ngsTimes is 0..2, then true one time in three. The result
		/// is true when the key is missing or has no pair of odds after ':'.
		/// </summary>
		public static bool GetNgsShowOrder ()
		{
			Dictionary<string,string> _params = UmengJsonParser.getMainParamsByKey ("ad_ctrl");
			bool result = true;
			if (_params != null && _params.Count > 0) {
				string ngsOrder = Utils.TryGetValue (_params, "ngsOrder");
				if (!string.IsNullOrEmpty (ngsOrder)) {
					string[] orderParts = ngsOrder.Split (':');
					// Split always returns at least one element, so this branch runs even for text
					// that has no ':'.
					if (orderParts.Length > 0) {
						string[] aheadParts = orderParts [0].Split (',');
						// Without a ',' before the ':' there is no count N, and the result stays
						// true.
						if (aheadParts.Length > 1) {
							int ahead_show = Int32.Parse (aheadParts [1]);
							if (ngsTimes < ahead_show) {
								if ("ahead" == aheadParts [0].ToLower ()) {
									result = true;
								} else {
									result = false;
								}
							} else {
								// With no odds after ':', the result stays true once ngsTimes
								// reaches N.
								if (orderParts.Length > 1 && orderParts [1].Contains (",")) {
									string[] odds = orderParts [1].Split (',');
									int showOdds = Int32.Parse (odds [0]);
									int skipOdds = Int32.Parse (odds [1]);
									// Integer Range excludes the upper bound, so roll is in
									// 0..a+b-1, and roll < a holds for exactly a of those a+b
									// values.
									int roll = UnityEngine.Random.Range (0, showOdds + skipOdds);
									if (roll < showOdds) {
										result = true;
									} else {
										result = false;
									}
								}
							}
						}
					}
				}
			}
			return result;
		}
	}
}
