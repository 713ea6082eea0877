/*
 * Picks and drives ad networks for banners, interstitials, native ads, videos and an
 * install-promotion icon. Weights and switches come from online config read through
 * UmengOnlineConfig and UmengJsonParser. Each ad kind follows the same path: configured items are
 * filtered by per-network readiness checks, instances from Advertisement.Instance are kept in
 * per-kind dictionaries and preloaded, and a weighted random draw picks the network to show, with
 * fixed fallback orders when the pick is not ready. Banner state (current network, hide-all mode)
 * and native state (shown flag, weights, last instance) live in fields shared across calls, so
 * show and hide calls pair up. NativeAdInit must run before NativeAdShow, and HaveDevAdSwitch must
 * find a package before IconAdClicked does anything.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Random = UnityEngine.Random;

namespace SolneDex.Advertisement
{
	/// <summary>
	/// It's just a adapter (special facade pattern )
	/// <para>We can get ads from common method,that more readbility and flexibiliy. </para>
	/// </summary>
	public class MediationAdAdapter
	{
		/// <summary>
		/// Counts PlayVideo calls since construction. It is incremented before any check, so
		/// positions in _VedioPos are 1-based and every call advances the count even when nothing
		/// plays.
		/// </summary>
		private int _PlayCount = 0;
		/// <summary>
		/// Play video where num's ad is playing in end game time.
		/// </summary>
		private Dictionary<int, AdvertisersPlatform.Name> _VedioPos;

		/// <summary>
		/// Network whose banner was last shown, or None until one is shown. It is kept through
		/// hide-all mode so ShowBannerAd can bring the same banner back.
		/// </summary>
		private AdvertisersPlatform.Name _CurrentBannerAdName  = AdvertisersPlatform.Name.None;

		/// <summary>
		/// Network chosen by the last ShowGameAd draw, or None when the list or the draw failed.
		/// </summary>
		private AdvertisersPlatform.Name _GameAdName  = AdvertisersPlatform.Name.None;

		/// <summary>
		/// Dev ad package name.
		/// </summary>
		private string _DevPkg;

		//implementment multi game ad and banner ad,we need record.
		private Dictionary<AdvertisersPlatform.Name, Advertisement> _AdvList;
		/// <summary>
		/// Banner instances per network, filled lazily by InitGameBannerAdByName; a present key
		/// means a banner load was requested for that network. _AdvList above plays the same role
		/// for interstitials.
		/// </summary>
		private Dictionary<AdvertisersPlatform.Name, Advertisement> _AdBannerList;

		/// <summary>
		/// Native instances created by NativeAdInit. Entries are only added or replaced, never
		/// removed, so an instance from an earlier init can still be picked.
		/// </summary>
		private Dictionary<AdvertisersPlatform.Name, Advertisement> _NativeAdList;
		/// <summary>
		/// Native weights per network from native_ctrl; -1 marks a network as switched off. The map
		/// is cleared at the start of each NativeAdInit that passes the delay check.
		/// </summary>
		private Dictionary<AdvertisersPlatform.Name, int> _NativeAdWeight;

		/// <summary>
		/// Guards NativeAdShow against a second show; it is set before the pick and reset by
		/// NativeAdHide or when no network could be shown.
		/// </summary>
		private bool _nativeAdIsShow = false;

		/// <summary>
		/// Last instance that received ShowGameNativeAd; NativeAdHide hides this one.
		/// </summary>
		private Advertisement _curNativeAd = null;

		/// <summary>
		/// While true, ReSelectedBanner refuses to pick a banner; HideAllBanner sets it and
		/// ShowBannerAd clears it.
		/// </summary>
		private bool _HideAllBanner = false;

		private Advertisement _curBannerAd = null;

		/// <summary>
		/// Only allocates empty maps; instances are created on demand by the init and cache
		/// methods.
		/// </summary>
		public MediationAdAdapter()
		{
			_AdvList = new Dictionary<AdvertisersPlatform.Name, Advertisement>();
			_AdBannerList = new Dictionary<AdvertisersPlatform.Name, Advertisement>();
			_NativeAdList = new Dictionary<AdvertisersPlatform.Name, Advertisement>();
			_VedioPos = new Dictionary<int, AdvertisersPlatform.Name>(2);
			_NativeAdWeight = new Dictionary<AdvertisersPlatform.Name, int>();
		}
		/// <summary>
		/// According the given name and instance special banner advertise.
		/// </summary>
		/// <param name="name">Name.</param>
		private void InitGameBannerAdByName(AdvertisersPlatform.Name name)
		{
			// Only networks that pass the readiness check for banners get a banner instance.
			if (!Utils.GetReadyForBanner(name))
				return;

			// An existing entry is left as is, so repeated InitBannerAd calls never replace an
			// instance; reloading existing ones is InitBannerAd's job.
			if (_AdBannerList.ContainsKey(name))
				return;

			var ad = Advertisement.Instance (name);
			_AdBannerList.Add (name, ad);
			ad.LoadAd (AdsType.Banner);
		}
		/// <summary>
		/// According the given name and instance special game advertise.
		/// </summary>
		/// <param name="name">Name.</param>
		private void InitGameAdByName(AdvertisersPlatform.Name name)
		{
			// Interstitial counterpart of the banner init: networks failing GetReadyForNgs are
			// skipped and an existing entry is never replaced.
			if (!Utils.GetReadyForNgs(name))
				return;

			if (_AdvList.ContainsKey(name))
				return;

			var ad = Advertisement.Instance (name);
			_AdvList.Add (name,ad);
			// Whenever this instance invokes the listener, CacheGameAd reruns for every configured
			// network, so one network's callback retriggers loading for all interstitials.
			ad.SetAdListener (() => {
				AdCtrDebug.Log ("Call from name is" + name.ToString()+" call Cach Game ad!",AdCtrDebug.AD_DEBUG);
				CacheGameAd ();
			});
			ad.LoadAd (AdsType.Interstitial);
		}

		/// <summary>
		/// Preloads banners for the configured networks: missing or null entries get a new instance
		/// and a first load, and existing ones that are not ready get another load. Nothing happens
		/// while GetBannerList returns null, such as before the ad delay has passed.
		/// </summary>
		internal void InitBannerAd()
		{

			var realItems = GetBannerList ();
			if (realItems == null)
				return;

			foreach (var item in realItems) {
				if (item == null)
					continue;

				// Names are lower-cased before lookup; a name that maps to None is logged and
				// skipped.
				AdvertisersPlatform.Name adName = AdvertisersPlatform.NameToType(item.name.ToLower());
				if (adName == AdvertisersPlatform.Name.None) {
					AdCtrDebug.Log ("ad item name invaild !", AdCtrDebug.AD_DEBUG);
					continue;
				}
				// The continue means a just-created instance is not also checked for readiness in
				// the same pass.
				if (!_AdBannerList.ContainsKey (adName) || (_AdBannerList.ContainsKey (adName) && _AdBannerList [adName] == null)) {
					InitGameBannerAdByName (adName);
					continue;
				}
				if (!_AdBannerList [adName].IsReady (AdsType.Banner)) {
					_AdBannerList [adName].LoadAd (AdsType.Banner);
				}
			}
		}

		internal AdvertisersPlatform.Name GetCurrentBannerAdName()
		{
			return _CurrentBannerAdName;
		}

		/// <summary>
		/// Hides the visible banner but keeps _CurrentBannerAdName, so ShowBannerAd can restore the
		/// same network.
		/// </summary>
		internal void HideAllBanner()
		{
			AdCtrDebug.Log ("Start entry hide all banner mode.", AdCtrDebug.BANNER_DEBUG);
			_HideAllBanner = true;
			HideCurrentBanner ();
		}
		/// <summary>
		/// Shows the banner.
		/// </summary>
		internal void ShowBannerAd(){
			AdCtrDebug.Log ("Start leave hide all banner mode.", AdCtrDebug.BANNER_DEBUG);
			// The flag is cleared before ReSelectedBanner, which returns early while it is set. A
			// ready remembered banner is reshown without a new draw; otherwise, and whenever
			// hide-all mode was off, a fresh weighted pick is made.
			if (_HideAllBanner) {
				_HideAllBanner = false;
				var name = GetCurrentBannerAdName ();
				if (name != AdvertisersPlatform.Name.None && 
					Advertisement.Instance(name).IsReady(AdsType.Banner)) {
					Advertisement.Instance (name).ShowBanner ();
					return;
				}
			}
			ReSelectedBanner ();
		}

		internal void HideCurrentBanner()
		{
			AdvertisersPlatform.Name adName = GetCurrentBannerAdName ();
			// Nothing is hidden before any banner has been shown or when that network's SDK is not
			// present.
			if(adName == AdvertisersPlatform.Name.None || !Utils.IsPlatformSdkIn(adName)){
				AdCtrDebug.Log ("current selected banner ad name is none ,hide fail!", AdCtrDebug.BANNER_DEBUG);
				return;
			}
			Advertisement.Instance (adName).HideAd (AdsType.Banner);
		}

		internal void ShowBanner(AdvertisersPlatform.Name name)
		{
			// A missing, null or not-ready pick falls back to the fixed order in ShowDefaultBanner
			// instead of drawing again.
			if (!_AdBannerList.ContainsKey (name) ||
				_AdBannerList [name] == null || 
				!_AdBannerList [name].IsReady (AdsType.Banner)) {
				ShowDefaultBanner ();
				return;
			}

			// Picking the network already showing does nothing, so the visible banner is not
			// hidden and shown again.
			if (name != _CurrentBannerAdName) {
				HideCurrentBanner ();
				_AdBannerList [name].ShowBanner ();
				_CurrentBannerAdName = name;
			}
		}

		/// <summary>
		/// Draws a banner network by weight from GetBannerList and hands it to ShowBanner. It
		/// changes nothing in hide-all mode or when the draw yields None (null or empty list, or
		/// all weights zero).
		/// </summary>
		public void ReSelectedBanner()
		{
			if(_HideAllBanner)
			{
				AdCtrDebug.Log("reselect banner fail,it entry hid all banner mode.",AdCtrDebug.BANNER_DEBUG);
				return;
			}
			AdvertisersPlatform.Name type = AdvertisersPlatform.Name.None;

			List<AdItem> realItems = GetBannerList ();
			type = GetSelectedAdName(realItems);

			AdCtrDebug.Log("current show selected banner pd = "+AdvertisersPlatform.TypeToName(type),AdCtrDebug.BANNER_DEBUG);
			if(type == AdvertisersPlatform.Name.None)
			{
				return;
			}
			
			ShowBanner(type);
		}

		/// <summary>
		/// Fallback when the chosen banner is not ready: the current banner is hidden and the first
		/// ready network in the order admob, facebook, inmobi, start is shown.
		/// </summary>
		private void ShowDefaultBanner()
		{
			AdvertisersPlatform.Name admobName = AdvertisersPlatform.Name.admob,
									 fbName = AdvertisersPlatform.Name.facebook,
									 inmobiName = AdvertisersPlatform.Name.inmobi,
									 startName = AdvertisersPlatform.Name.start;

			Advertisement admob =  !_AdBannerList.ContainsKey(admobName) ? null : _AdBannerList [admobName],
					      fb =    !_AdBannerList.ContainsKey(fbName) ? null : _AdBannerList[fbName],
					      im =    !_AdBannerList.ContainsKey(inmobiName) ? null : _AdBannerList[inmobiName],
						  start = !_AdBannerList.ContainsKey(startName) ? null : _AdBannerList[startName];

			if (admob != null && admob.IsReady (AdsType.Banner)) {
				HideCurrentBanner ();
				admob.ShowBanner ();
				_CurrentBannerAdName = AdvertisersPlatform.Name.admob;
			} else if (fb != null && fb.IsReady (AdsType.Banner)) {
				HideCurrentBanner ();
				fb.ShowBanner ();
				_CurrentBannerAdName = AdvertisersPlatform.Name.facebook;
			} else if (im != null && im.IsReady (AdsType.Banner)) {
				HideCurrentBanner ();
				im.ShowBanner ();
				_CurrentBannerAdName = AdvertisersPlatform.Name.inmobi;
			} else if (start != null && start.IsReady (AdsType.Banner)) {
				HideCurrentBanner ();
				start.ShowBanner ();
				_CurrentBannerAdName = AdvertisersPlatform.Name.start;
			}else{
				AdCtrDebug.Log ("AD: All platform is not ready,try to show self now !!", "BannerAD");
				// With no network ready, the self banner is tried when the online switch is on and
				// its SDK is present. It is loaded if needed and shown only if ready, but
				// _CurrentBannerAdName becomes self either way.
				if (UmengOnlineConfig.isSelfBannerOpen && Utils.IsPlatformSdkIn (AdvertisersPlatform.Name.self)) {
					var self = Advertisement.Instance (AdvertisersPlatform.Name.self);
					if (!self.IsReady (AdsType.Banner)) {
						self.LoadAd (AdsType.Banner);
					}
					if (self.IsReady (AdsType.Banner)) {
						HideCurrentBanner ();
						self.ShowBanner ();
					}
					_CurrentBannerAdName = AdvertisersPlatform.Name.self;
				}

				// Each network that has an instance but is not ready is asked to load again, so a
				// later call can pick it.
				if(admob != null && !admob.IsReady (AdsType.Banner))
					admob.LoadAd(AdsType.Banner);
				if(fb != null && !fb.IsReady (AdsType.Banner))
					fb.LoadAd(AdsType.Banner);
				if(im != null && !im.IsReady (AdsType.Banner))
					im.LoadAd(AdsType.Banner);
				if(start != null && !start.IsReady (AdsType.Banner))
					start.LoadAd(AdsType.Banner);
			}
		}

		/// <summary>
		/// Native ads sit with banners only when the config value is positive, the screen check
		/// passes and the last native shown was not admob; NativeAdShow sets that admob flag and
		/// hides the banner itself.
		/// </summary>
		internal bool GetNativeWithBanner()
		{
			return UmengOnlineConfig.isNativeWithBanner > 0 && 
				Utils.IsNativeScreenWithBanner () && !UmengOnlineConfig.isNativeAdAdmob;
		}

		internal bool GetNativeWithNgs()
		{
			return UmengOnlineConfig.isNativeWithNgs >0;
		}

		/// <summary>
		/// Reports whether any native instance is loaded, ignoring weights. It also resets the
		/// admob flag, so GetNativeWithBanner no longer sees an admob native after this call.
		/// </summary>
		internal bool GetIsShowNativeAd()
		{
			UmengOnlineConfig.isNativeAdAdmob = false;
			AdvertisersPlatform.Name admobName = AdvertisersPlatform.Name.admob;

			bool admobIsReady = _NativeAdList.ContainsKey (admobName) && _NativeAdList [admobName] != null
				&& _NativeAdList [admobName].IsReady (AdsType.CustomBanner);
			AdvertisersPlatform.Name fbName = AdvertisersPlatform.Name.facebook;

			bool fbIsReady = _NativeAdList.ContainsKey (fbName) && _NativeAdList [fbName] != null
				&& _NativeAdList [fbName].IsReady (AdsType.CustomBanner);

			AdvertisersPlatform.Name imName = AdvertisersPlatform.Name.inmobi;

			bool imIsReady = _NativeAdList.ContainsKey (imName) && _NativeAdList [imName] != null
				&& _NativeAdList [imName].IsReady (AdsType.CustomBanner);

			AdCtrDebug.Log ("load native ad already ready  is admobIsReady=" +admobIsReady + " fbIsReady=" +fbIsReady
				+" imIsReady="+imIsReady, AdCtrDebug.NATIVE_DEBUG);

			return admobIsReady || fbIsReady || imIsReady;
		}

		/// <summary>
		/// Picks one ready native network by weight and shows it at the given size and position. A
		/// network counts only when its weight is not -1, an instance exists and it is loaded.
		/// </summary>
		internal void NativeAdShow(int width, int height, int x, int y)
		{
			if (_nativeAdIsShow) {
				AdCtrDebug.Log ("Show Failed: It's already show now !!!", AdCtrDebug.NATIVE_DEBUG);
				return;
			}
			_nativeAdIsShow = true;
			AdvertisersPlatform.Name admobName = AdvertisersPlatform.Name.admob;

			bool admobIsReady = _NativeAdWeight.ContainsKey(admobName) && _NativeAdWeight[admobName] != -1
				&& _NativeAdList.ContainsKey (admobName) && _NativeAdList [admobName] != null
				&& _NativeAdList [admobName].IsReady (AdsType.CustomBanner);

			AdvertisersPlatform.Name fbName = AdvertisersPlatform.Name.facebook;
			bool fbIsReady = _NativeAdWeight.ContainsKey(fbName) && _NativeAdWeight[fbName] != -1
				&& _NativeAdList.ContainsKey (fbName) && _NativeAdList [fbName] != null
				&& _NativeAdList [fbName].IsReady (AdsType.CustomBanner);

			AdvertisersPlatform.Name imName = AdvertisersPlatform.Name.inmobi;
			bool imIsReady = _NativeAdWeight.ContainsKey(imName) && _NativeAdWeight[imName] != -1
				&& _NativeAdList.ContainsKey (imName) && _NativeAdList [imName] != null
				&& _NativeAdList [imName].IsReady (AdsType.CustomBanner);

			AdCtrDebug.Log ("show native ad already ready  is admobIsReady=" +admobIsReady + " fbIsReady=" +fbIsReady+
				" imIsReady="+imIsReady, AdCtrDebug.NATIVE_DEBUG);

			// Only ready networks add their weight, so switched-off or unloaded ones take no share
			// of the draw.
			int curWeigh = 0;
			if (admobIsReady) {
				curWeigh += _NativeAdWeight [AdvertisersPlatform.Name.admob];
			}

			if (fbIsReady) {
				curWeigh += _NativeAdWeight[AdvertisersPlatform.Name.facebook];
			}

			if (imIsReady) {
				curWeigh += _NativeAdWeight [AdvertisersPlatform.Name.inmobi];
			}

			System.Random r = new System.Random ();
			// Example: facebook weight 1 and admob weight 3, both ready, give curWeigh 4; a draw
			// of 2.5 passes facebook (total 1) and stops at admob (total 4). With all ready
			// weights zero the draw is 0 and the first ready network in the order facebook, admob,
			// inmobi wins.
			double random = r.NextDouble () * curWeigh;

			double total = 0;
			UmengOnlineConfig.isNativeAdAdmob = false;
			if (fbIsReady) {
				total += _NativeAdWeight[AdvertisersPlatform.Name.facebook];
				if (total >= random) {
					AdCtrDebug.Log ("Show: FB", AdCtrDebug.NATIVE_DEBUG);
					_NativeAdList [AdvertisersPlatform.Name.facebook].ShowGameNativeAd (width, height, x, y);
					_curNativeAd = _NativeAdList [AdvertisersPlatform.Name.facebook];
					return;
				}
			}

			if (admobIsReady) {
				total += _NativeAdWeight[AdvertisersPlatform.Name.admob];
				if (total >= random) {
					AdCtrDebug.Log ("Native Show: AM,auto Hide Banner", AdCtrDebug.NATIVE_DEBUG);
					// An admob native replaces the banner: the flag makes GetNativeWithBanner
					// false and the current banner is hidden before the native shows.
					UmengOnlineConfig.isNativeAdAdmob = true;
					HideCurrentBanner ();
					_NativeAdList [AdvertisersPlatform.Name.admob].ShowGameNativeAd (width, height, x, y);
					_curNativeAd = _NativeAdList [AdvertisersPlatform.Name.admob];
					return;
				}
			}

			if (imIsReady) {
				total += _NativeAdWeight[AdvertisersPlatform.Name.inmobi];
				if (total >= random) {
					AdCtrDebug.Log ("Native Show: Im", AdCtrDebug.NATIVE_DEBUG);
					_NativeAdList [AdvertisersPlatform.Name.inmobi].ShowGameNativeAd (width, height, x, y);
					_curNativeAd = _NativeAdList [AdvertisersPlatform.Name.inmobi];
					return;
				}
			}

			// Reached only when no network was ready, so the guard is released for a later try.
			_nativeAdIsShow = false;
			AdCtrDebug.Log ("Show Failed: No ad available !!", AdCtrDebug.NATIVE_DEBUG);
		}

		/// <summary>
		/// Clears the show guard even when no instance exists, so NativeAdShow can run again.
		/// </summary>
		internal void NativeAdHide()
		{
			AdCtrDebug.Log ("native ad hid call c#.", AdCtrDebug.NATIVE_DEBUG);
			_nativeAdIsShow = false;

			if (_curNativeAd != null) {
				_curNativeAd.HideAd (AdsType.CustomBanner);
			} else {
				AdCtrDebug.Log ("native ad hide fail,not exist native instance.", AdCtrDebug.NATIVE_DEBUG);
			}
		}

		/// <summary>
		/// Reads native_ctrl, stores per-network weights and starts loading natives for networks
		/// whose weight is set, whose ID is configured and whose SDK is present.
		/// </summary>
		internal void NativeAdInit()
		{
			if (!Utils.IsOverAdDelayTime ()) {
				AdCtrDebug.Log ("Init Failed: Ad should delay for :" + UmengOnlineConfig.ad_delay+"!!!", 
					AdCtrDebug.NATIVE_DEBUG);
				return;
			}


			// Cleared only after the delay check, so an early call keeps earlier weights; any
			// later failure leaves the map empty, and NativeAdShow then finds nothing ready.
			_NativeAdWeight.Clear ();

			if (!Utils.IsRequestSDKVersion (11)) {
				AdCtrDebug.Log ("Init Failed: Client Device SDK Version is :" + LocalConfiguration.GetClientDeviceSDKVersion()+"!!!", 
					AdCtrDebug.NATIVE_DEBUG);
				return;
			}

			if (Screen.width < 320 || Screen.height < 320) {
				AdCtrDebug.Log("Init Failed: Small Screen !!",AdCtrDebug.NATIVE_DEBUG);
				return;
			}
			Dictionary<string, string> kvs = 
				UmengJsonParser.getMainParamsByKey ("native_ctrl");


			var currentstr =Utils.TryGetValue (kvs, "exe");

			if (kvs.Count == 0 || string.IsNullOrEmpty(currentstr)) {
				AdCtrDebug.Log ("Init Failed: Server lost information about native_ctrl !!", AdCtrDebug.NATIVE_DEBUG);
				return;
			}
			// The exe switch enables natives for "true", "on" (any case) or a positive integer;
			// anything else ends init.
			currentstr = currentstr.ToLower ();
			if (currentstr != "true" && currentstr != "on") {
				if (!Utils.IsInteger (currentstr) || (int.Parse (currentstr) <= 0)) {
					AdCtrDebug.Log ("Init Failed: Server have close the native AD !!", AdCtrDebug.NATIVE_DEBUG);
					return;
				}
			}

			// withBanner and withNgs default to 0 when absent or not an integer.
			currentstr = Utils.TryGetValue (kvs, "withBanner");
			UmengOnlineConfig.isNativeWithBanner = 
				!string.IsNullOrEmpty(currentstr) && Utils.IsInteger (currentstr) ? int.Parse (currentstr) : 0 ;

			currentstr = Utils.TryGetValue (kvs, "withNgs");
			UmengOnlineConfig.isNativeWithNgs = 
				!string.IsNullOrEmpty(currentstr) && Utils.IsInteger (currentstr) ? int.Parse (currentstr) : 0 ;
			AdCtrDebug.Log ("Init CustomBanner: nativeWithBanner" + UmengOnlineConfig.isNativeWithBanner
				+" NativeWithNgs="+UmengOnlineConfig.isNativeWithNgs, AdCtrDebug.NATIVE_DEBUG);

			// A missing or non-integer weight becomes -1, which turns that network off for both
			// the loading below and NativeAdShow.
			currentstr = Utils.TryGetValue (kvs, UmengOnlineConfig.ADMOB);
			_NativeAdWeight [AdvertisersPlatform.Name.admob] = 
				!string.IsNullOrEmpty(currentstr) && Utils.IsInteger (currentstr) ? int.Parse (currentstr) : -1 ;

			currentstr = Utils.TryGetValue (kvs, UmengOnlineConfig.FACEBOOK);
			_NativeAdWeight [AdvertisersPlatform.Name.facebook] = 
				!string.IsNullOrEmpty(currentstr) && Utils.IsInteger (currentstr) ? int.Parse (currentstr) : -1 ;

			currentstr = Utils.TryGetValue (kvs,UmengOnlineConfig.INMOBI);
			_NativeAdWeight [AdvertisersPlatform.Name.inmobi] = 
				!string.IsNullOrEmpty(currentstr) && Utils.IsInteger (currentstr) ? int.Parse (currentstr) : -1 ;

			if (_NativeAdWeight[AdvertisersPlatform.Name.admob] == -1 &&
				_NativeAdWeight [AdvertisersPlatform.Name.facebook] == -1 &&
				_NativeAdWeight [AdvertisersPlatform.Name.inmobi] == -1 ) {
				AdCtrDebug.Log ("Init Failed: Weight is all close !!", AdCtrDebug.NATIVE_DEBUG);
				return;
			}
			if (_NativeAdWeight [AdvertisersPlatform.Name.admob] != -1 &&
				!string.IsNullOrEmpty(UmengOnlineConfig.ID_ADMOB_NATIVE) &&
				Utils.IsPlatformSdkIn (AdvertisersPlatform.Name.admob)) {
				_NativeAdList [AdvertisersPlatform.Name.admob] = 
					Advertisement.Instance (AdvertisersPlatform.Name.admob);

				_NativeAdList [AdvertisersPlatform.Name.admob].LoadAd (AdsType.CustomBanner);
			}

			if (_NativeAdWeight [AdvertisersPlatform.Name.facebook] != -1 &&
				!string.IsNullOrEmpty(UmengOnlineConfig.ID_FB_NATIVE)  &&
				Utils.IsPlatformSdkIn (AdvertisersPlatform.Name.facebook)) {
				_NativeAdList [AdvertisersPlatform.Name.facebook] = 
					Advertisement.Instance (AdvertisersPlatform.Name.facebook);

				_NativeAdList [AdvertisersPlatform.Name.facebook].LoadAd (AdsType.CustomBanner);
			}

			if (_NativeAdWeight [AdvertisersPlatform.Name.inmobi] != -1 &&
				UmengOnlineConfig.ID_INMOBIS.Length>=4  &&
				Utils.IsPlatformSdkIn (AdvertisersPlatform.Name.inmobi)) {
				_NativeAdList [AdvertisersPlatform.Name.inmobi] = 
					Advertisement.Instance (AdvertisersPlatform.Name.inmobi);

				_NativeAdList [AdvertisersPlatform.Name.inmobi].LoadAd (AdsType.CustomBanner);
			}

			// Success is logged only when at least one native instance exists, which can include
			// one created by an earlier init.
			if (!_NativeAdList.ContainsKey (AdvertisersPlatform.Name.admob) || _NativeAdList [AdvertisersPlatform.Name.admob] == null) {
				if (!_NativeAdList.ContainsKey (AdvertisersPlatform.Name.facebook) || _NativeAdList [AdvertisersPlatform.Name.facebook] == null) {
					if (!_NativeAdList.ContainsKey (AdvertisersPlatform.Name.inmobi) || _NativeAdList [AdvertisersPlatform.Name.inmobi] == null) {
						AdCtrDebug.Log ("Init Failed: Weight or ID is all close !!", AdCtrDebug.NATIVE_DEBUG);
						return;
					}
				}
			}

			AdCtrDebug.Log ("Init Success!!", AdCtrDebug.NATIVE_DEBUG);

		}
		/// <summary>
		/// Gets the name of the selected ad.
		/// </summary>
		/// <returns>The selected ad name.</returns>
		internal AdvertisersPlatform.Name GetSelectedAdName(List<AdItem> reallyItem)
		{
			if (reallyItem == null || reallyItem.Count == 0) {
				return AdvertisersPlatform.Name.None;
			}
			// Weighted draw: cumulative sums are built, and the first entry whose sum exceeds a
			// random integer in [0, total) wins. Example: weights 2, 3, 5 give sums 2, 5, 10, and
			// a draw of 4 picks the second item. With total weight 0 the draw is 0, no sum exceeds
			// it and None is returned.
			int totalWeight = 0;
			int[] cumulativeWeights = new int[reallyItem.Count];

			int i = 0;
			AdItem item;
			for (i=0; i<reallyItem.Count; i++) {
				item = reallyItem [i];
				if (item == null)
					Debug.LogError("get selected ad name item is null!");
				totalWeight += item.weight;

				cumulativeWeights [i] = totalWeight;
			}

			int rand = totalWeight != 0 ? UnityEngine.Random.Range (0, totalWeight) : 0;
			string selectedName = null;
			for (int j = 0; j < cumulativeWeights.Length; j++) {
				if (cumulativeWeights[j] > rand) {
					selectedName = reallyItem [j].name;
					break;
				}
			}
			if (selectedName == null)
				return AdvertisersPlatform.Name.None;
			
			return AdvertisersPlatform.NameToType(selectedName);
		}

		/// <summary>
		/// Gets the banner from JSON.
		/// </summary>
		/// <returns>The banner item list.</returns>
		internal List<AdItem> GetBannerList(){
			// Returns null before the ad delay has passed or when the config has no banner items;
			// otherwise a new list of the items whose network passes GetReadyForBanner, adjusted
			// below.
			if (!Utils.IsOverAdDelayTime ()) {
				return null;
			}

			var paraBanner = UmengOnlineConfig.GetBannerParams ();

			List<AdItem> items = UmengOnlineConfig.GetBannerItems (paraBanner);
			if (items == null || items.Count==0) {
				return null;
			}

			List<AdItem> realItem = new List<AdItem>();

			foreach (var item in items) {
				if(item==null || string.IsNullOrEmpty(item.name))
					continue;
				if (Utils.GetReadyForBanner (AdvertisersPlatform.NameToType (item.name))) {
					realItem.Add (item);
				}
			}


			// When INDEX_Banner_AM is set, the admob weight is taken from the WG_Banner_AM entry
			// at that index, clamped to the last entry: index 5 with 3 entries uses entry 2. An
			// existing admob item that cannot be parsed gets weight 0, and if no admob item
			// survived filtering one is appended without the readiness check.
			if(UmengOnlineConfig.INDEX_Banner_AM != -1)
			{
				int min = UmengOnlineConfig.INDEX_Banner_AM > UmengOnlineConfig.WG_Banner_AM.Length - 1 ? 
					UmengOnlineConfig.WG_Banner_AM.Length - 1 : UmengOnlineConfig.INDEX_Banner_AM; 

				bool hasAd = false;
				foreach (AdItem item in realItem) {
					if (item != null && !string.IsNullOrEmpty (item.name) && item.name.ToLower() == UmengOnlineConfig.ADMOB) {
						hasAd = true;
						try {
							item.weight = int.Parse (UmengOnlineConfig.WG_Banner_AM [min]);
						} catch {
							item.weight = 0;
						}
					}
				}

				if (!hasAd) {
					AdItem item = new AdItem();
					item.name = UmengOnlineConfig.ADMOB;
					item.weight = int.Parse (UmengOnlineConfig.WG_Banner_AM [min]);
					realItem.Add (item);
				}
			}

			// Same override for facebook, using INDEX_Banner_FB and WG_Banner_FB.
			if (UmengOnlineConfig.INDEX_Banner_FB != -1) {
				int min = UmengOnlineConfig.INDEX_Banner_FB > UmengOnlineConfig.WG_Banner_FB.Length - 1 ? 
					UmengOnlineConfig.WG_Banner_FB.Length - 1 : UmengOnlineConfig.INDEX_Banner_FB; 

				bool hasAd = false;
				foreach (AdItem item in realItem) {
					if (item != null && !string.IsNullOrEmpty (item.name) && item.name.ToLower() == UmengOnlineConfig.FACEBOOK) {
						hasAd = true;
						try {
							item.weight = int.Parse (UmengOnlineConfig.WG_Banner_FB [min]);
						} catch {
							item.weight = 0;
						}
					}
				}

				if (!hasAd) {
					AdItem item = new AdItem ();
					item.name = UmengOnlineConfig.FACEBOOK;
					item.weight = int.Parse (UmengOnlineConfig.WG_Banner_FB [min]);
					realItem.Add (item);
				}
			}


			//this is use for ignore some ad
			if(UmengOnlineConfig.isBannerIgnore){
				// Every item whose lower-cased name equals an ignore entry is removed; j-- keeps
				// the index on the element that slid into the removed slot.
				for(int i =0 ;i<UmengOnlineConfig.IGNORE_Banners.Length; i++){
					string name = UmengOnlineConfig.IGNORE_Banners[i];
					for(int j=0;j<realItem.Count;j++){

						AdItem item = realItem[j];
						if(item!=null && !string.IsNullOrEmpty(item.name) && item.name.ToLower() == name){
							realItem.RemoveAt(j);
							j--;
						}
					}
				}
			}

			return realItem;
		}


		//real vedio code

		internal void PlayVideo(bool isReward) {

			// Chooses a video network and plays it, passing isReward through.
			_PlayCount++;
			AdCtrDebug.Log ("vedio count="+_PlayCount,"VEDIO ADS");
			var videoCtrl = UmengJsonParser.getMainParamsByKey ("video_ctrl");
			if (videoCtrl != null && videoCtrl.Count != 0) {
				// Positions are rebuilt from video_ctrl on every call. vungle_pos and unity_pos
				// are comma-separated call counts; a part that is not an integer, or a count
				// already taken, throws inside the try and the rest of that list is skipped.
				_VedioPos.Clear ();
				var vungle = Utils.TryGetValue(videoCtrl, "vungle_pos");
				if(!string.IsNullOrEmpty(vungle)){
					try{
					string[] positions = vungle.Split(new char[]{','});
					foreach (var mStr in positions) {
						int index = int.Parse(mStr);
						_VedioPos.Add(index,AdvertisersPlatform.Name.vungle);
					}
					}catch{
					}
				}


				var unity = Utils.TryGetValue(videoCtrl, "unity_pos");
				if(!string.IsNullOrEmpty(unity)){
					try{
						string[] positions = unity.Split(new char[]{','});
						foreach (var mStr in positions) {
							int index = int.Parse(mStr);
							_VedioPos.Add(index,AdvertisersPlatform.Name.unity);
						}
					}catch{
					}
				}

				// When the current count is listed, the named network plays if its SDK is present,
				// else the other network. A video plays only if one is available, and the method
				// returns whenever either SDK is present. Example: vungle_pos "2,4" routes the 2nd
				// and 4th calls to vungle.
				if (Utils.TryGetValue (_VedioPos, _PlayCount) == AdvertisersPlatform.Name.vungle) {
					if (Utils.IsPlatformSdkIn (AdvertisersPlatform.Name.vungle)) {

						if (Advertisement.Instance (AdvertisersPlatform.Name.vungle).IsVideoAdAvailable ()) {
							Advertisement.Instance (AdvertisersPlatform.Name.vungle).PlayVideoAd (isReward);
						}
						return;

					} else if (Utils.IsPlatformSdkIn (AdvertisersPlatform.Name.unity)) {

						if (Advertisement.Instance (AdvertisersPlatform.Name.unity).IsVideoAdAvailable ()) {
							Advertisement.Instance (AdvertisersPlatform.Name.unity).PlayVideoAd (isReward);
						}
						return;
					}

				} else if (Utils.TryGetValue (_VedioPos, _PlayCount) == AdvertisersPlatform.Name.unity) {
					if (Utils.IsPlatformSdkIn (AdvertisersPlatform.Name.unity)) {
						if (Advertisement.Instance (AdvertisersPlatform.Name.unity).IsVideoAdAvailable ()) {
							Advertisement.Instance (AdvertisersPlatform.Name.unity).PlayVideoAd (isReward);
						}
						return;
					} else if (Utils.IsPlatformSdkIn (AdvertisersPlatform.Name.vungle)) {

						if (Advertisement.Instance (AdvertisersPlatform.Name.vungle).IsVideoAdAvailable ()) {
							Advertisement.Instance (AdvertisersPlatform.Name.vungle).PlayVideoAd (isReward);
						}
						return;
					}
				}
			}
				// With both SDKs present and exactly one of them having a video available, that
				// one plays.
				if (Utils.IsPlatformSdkIn (AdvertisersPlatform.Name.unity) &&
					Utils.IsPlatformSdkIn (AdvertisersPlatform.Name.vungle)) {

					bool vungleAdReady = Advertisement.Instance (AdvertisersPlatform.Name.vungle).IsVideoAdAvailable ();

					bool unityAdReady = Advertisement.Instance (AdvertisersPlatform.Name.unity).IsVideoAdAvailable ();

					if (!vungleAdReady) {
						if (unityAdReady) {
							Advertisement.Instance (AdvertisersPlatform.Name.unity).PlayVideoAd (isReward);
							return;
						}
					}


					if (vungleAdReady) {
						if (!unityAdReady) {
							Advertisement.Instance (AdvertisersPlatform.Name.vungle).PlayVideoAd (isReward);
							return;
						}
					}

				// When both or neither are available, weights decide: a random integer in [0,
				// vungle + unity) at or above the vungle weight plays unity. Example: vungle 30
				// and unity 70 send draws 0–29 to vungle. This path plays without an availability
				// check, and a parse failure plays unity.
				try{
					string value = Utils.TryGetValue (videoCtrl, UmengOnlineConfig.VUNGLE);
					int vungleWeight = value != null ? int.Parse (value) : 0;
					value = Utils.TryGetValue (videoCtrl, UmengOnlineConfig.UNITY);
					int unityWeight = value != null ? int.Parse (value) : 0;

					int curWeigh = vungleWeight + unityWeight;

					int random = UnityEngine.Random.Range (0, curWeigh);
					if (random >= vungleWeight) {
						Advertisement.Instance (AdvertisersPlatform.Name.unity).PlayVideoAd (isReward);
					} else {
						Advertisement.Instance (AdvertisersPlatform.Name.vungle).PlayVideoAd (isReward);
					}
				}catch{
					Advertisement.Instance (AdvertisersPlatform.Name.unity).PlayVideoAd (isReward);
				}

				}else if(Utils.IsPlatformSdkIn (AdvertisersPlatform.Name.vungle)){

				// With only one video SDK present, it plays only when a video is available.
				Advertisement vungle = Advertisement.Instance (AdvertisersPlatform.Name.vungle); 

					if (vungle.IsVideoAdAvailable ()) {
						vungle.PlayVideoAd (isReward);
					}

				}else if(Utils.IsPlatformSdkIn (AdvertisersPlatform.Name.unity)){

				Advertisement unity = Advertisement.Instance (AdvertisersPlatform.Name.unity); 

					if (unity.IsVideoAdAvailable ()) {
						unity.PlayVideoAd (isReward);
					}
				}
		}

		/// <summary>
		/// Registers the same callback on each video network whose SDK is present.
		/// </summary>
		internal void SetRewardListener(System.Action rewardListener)
		{
			if (Utils.IsPlatformSdkIn (AdvertisersPlatform.Name.unity)) {
				Advertisement.Instance (AdvertisersPlatform.Name.unity).SetRewardListener (rewardListener);
			}

			if (Utils.IsPlatformSdkIn (AdvertisersPlatform.Name.vungle)) {
				Advertisement.Instance (AdvertisersPlatform.Name.vungle).SetRewardListener (rewardListener);
			}
		}

		/// <summary>
		/// Reports whether a video can play, and is false without video_ctrl. A weight counts as
		/// enabled when present and an integer, 0 included; -1 means absent.
		/// </summary>
		internal bool CanPlayVideo ()
		{
			var videoCtrl = UmengJsonParser.getMainParamsByKey ("video_ctrl");
			int vungleWeight = -1;
			int unityWeight = -1;
			if (videoCtrl == null || videoCtrl.Count == 0) {
				AdCtrDebug.Log ("can't play video ,it not exist params!", AdCtrDebug.AD_DEBUG);
				return false;
			} else {
				// A parse failure leaves the remaining weights at -1; if the vungle value fails,
				// the unity value is never read.
				try {
					string value = Utils.TryGetValue (videoCtrl, UmengOnlineConfig.VUNGLE);
					if (!string.IsNullOrEmpty (value)) {
						vungleWeight = int.Parse (value);
					}
					value = Utils.TryGetValue (videoCtrl, UmengOnlineConfig.UNITY);
					if (!string.IsNullOrEmpty (value)) {
						unityWeight = int.Parse (value);
					}
				}catch{
				//nothing
			}
		
			}

			// Unity is preferred: when its SDK is present and enabled, its availability alone
			// decides, and vungle is not consulted even if unity has nothing ready.
			if (Utils.IsPlatformSdkIn (AdvertisersPlatform.Name.unity) && unityWeight > -1) {
				var unity = Advertisement.Instance (AdvertisersPlatform.Name.unity);
				return unity.IsVideoAdAvailable ();
			} else if (Utils.IsPlatformSdkIn (AdvertisersPlatform.Name.vungle) && vungleWeight > -1) {
				var vungle = Advertisement.Instance (AdvertisersPlatform.Name.vungle);
				return vungle.IsVideoAdAvailable();
			}

			return false;
		}
		/// <summary>
		/// Icon ad clicked.
		/// </summary>
		public void IconAdClicked()
		{

			// Needs _DevPkg, which only GenerateUnstallIconAd (through HaveDevAdSwitch) sets. The
			// click is forwarded with that package to the static IconAdClicked method of the
			// AdvSDK Java class, through AndroidJavaClass, Unity's Android-only bridge.
			if (string.IsNullOrEmpty(_DevPkg)) {
				AdCtrDebug.Log("Icon ad click triggle fail,pkg is null!",AdCtrDebug.ICONAD_DEBUG);
				return;
			}
			AndroidJavaClass DevAdClass =
				new AndroidJavaClass (Utils.ADLIB_PKG_NAME+".AdvSDK");

			DevAdClass.CallStatic("IconAdClicked",_DevPkg);
		}

		/// <summary>
		/// Generates the unstall icon ad.
		/// <para>Only uninstall can implements icon ad.</para>
		/// </summary>
		private bool GenerateUnstallIconAd()
		{
			// Looks for a package to promote: dev_ctrl needs a truthy exe ("true", "on" or a
			// positive integer) and a dev value of packages separated by ':'. The first package
			// that is not installed is kept in _DevPkg.
			var devCtrl =  UmengJsonParser.getMainParamsByKey("dev_ctrl");
			// Reset first, so a failed check also clears a package an earlier call found.
			_DevPkg = null;
			if(devCtrl.Count > 0){
				string exeKeyValue = Utils.TryGetValue(devCtrl,"exe"),
					targetKV = Utils.TryGetValue(devCtrl,"dev");
				if(!string.IsNullOrEmpty(exeKeyValue) && !string.IsNullOrEmpty(targetKV)){
					exeKeyValue = exeKeyValue.ToLower();
					if(exeKeyValue == "true" || exeKeyValue == "on" || 
						(Utils.IsInteger(exeKeyValue) && int.Parse(exeKeyValue)>0)){
						var pkgStrs = targetKV.Split(new char[]{':'});
						foreach(var pkg in pkgStrs)
						{
							if(!LocalConfiguration.IsInstalledPkg(pkg)){
								_DevPkg = pkg;
								break;
							}
						}
						if(!string.IsNullOrEmpty(_DevPkg)){
							AdCtrDebug.Log ("get unstall local apk found,pkg ="+ _DevPkg, AdCtrDebug.ICONAD_DEBUG);
							return true;
						}else{
							AdCtrDebug.Log("get unstall local apk not found!",AdCtrDebug.ICONAD_DEBUG);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Haves the dev ad switch.
		/// <para>if have dev platform show icon ad.</para>
		/// </summary>
		/// <returns><c>true</c>, if dev ad switch was haved, <c>false</c> otherwise.</returns>
		internal bool HaveDevAdSwitch()
		{
			// Besides the result, this sets or clears _DevPkg, which IconAdClicked reads.
			return GenerateUnstallIconAd ();
		}

		/// <summary>
		/// Gets the back ad in static configure list,according the given ad's weigh compare max weigh.
		/// </summary>
		/// <returns>The back ad name.</returns>
		internal AdvertisersPlatform.Name GetBackAd(List<AdvertisersPlatform.Name> adNameList)
		{
			if(adNameList == null || adNameList.Count == 0)
				return AdvertisersPlatform.Name.None;
			// Returns the name in adNameList with the highest weight in staticGameAdList; ties go
			// to the earlier item, as only a strictly greater weight replaces the pick. When no
			// listed name has a weight above 0, self is returned; a null or empty list gives None.
			int maxWeight = 0;
			AdvertisersPlatform.Name maxWeightAdName = AdvertisersPlatform.Name.self;
	
			foreach( AdItem item in UmengOnlineConfig.staticGameAdList) {
				AdvertisersPlatform.Name adName = AdvertisersPlatform.NameToType(item.name);
				if (adNameList.Contains (adName) && item.weight > maxWeight) {
					maxWeight = item.weight;
					maxWeightAdName = adName;
				}
			}
			return maxWeightAdName;
		}

		/// <summary>
		/// This is core function.
		/// <para>Precache ad before showing.</para>
		/// <para>Use multi platform implemention.</para>
		/// <para>And promote platform ad show ratio and availability.</para>
		/// </summary>
		internal void CacheGameAd()
		{
			// Interstitial counterpart of InitBannerAd: creates missing instances and reloads
			// existing ones that are not ready. It is also the listener set in InitGameAdByName,
			// and ShowGameAd runs it after a self ad.
			List<AdItem> realItems = GetGameAdList ();
			if (realItems == null)
				return;

			foreach (var item in realItems) {
				if (item == null)
					continue;

				AdvertisersPlatform.Name adName = AdvertisersPlatform.NameToType(item.name.ToLower());
				if (adName == AdvertisersPlatform.Name.None) {
					AdCtrDebug.Log ("ad item name invaild !", AdCtrDebug.AD_DEBUG);
					continue;
				}
				if (!_AdvList.ContainsKey (adName) || (_AdvList.ContainsKey (adName) && _AdvList [adName] == null)) {
					InitGameAdByName (adName);
					continue;
				}
				if (!_AdvList [adName].IsReady (AdsType.Interstitial)) {
					_AdvList [adName].LoadAd (AdsType.Interstitial);
				}
			}
		}

		internal void ShowGameAd()
		{
			// The show counter advances first. If videoMap maps this count to the vungle key and
			// CanPlayVideo is true, a non-reward video replaces the interstitial; a failed lookup
			// is caught and logged and the interstitial path goes on.
			UmengOnlineConfig.ngsTimes ++;
			AdCtrDebug.Log("Ngs Show Times=" + UmengOnlineConfig.ngsTimes,AdCtrDebug.AD_DEBUG);

			try{
				if(UmengOnlineConfig.VUNGLE == UmengOnlineConfig.videoMap[UmengOnlineConfig.ngsTimes] && CanPlayVideo()){
					PlayVideo(false);
					return;
				}
			}catch(Exception ex){
				AdCtrDebug.Log("show game vungle Video fail! video map key not found key = "+UmengOnlineConfig.ngsTimes + " ex="+ex.Message,
					AdCtrDebug.AD_DEBUG);
			}

			try{
				// Refreshes the shared staticGameAdList that GetBackAd reads; any exception yields
				// None and the method returns.
				UmengOnlineConfig.staticGameAdList = GetGameAdList ();
				_GameAdName = GetSelectedAdName (UmengOnlineConfig.staticGameAdList);
			}catch{
				UmengOnlineConfig.staticGameAdList = null;
				_GameAdName = AdvertisersPlatform.Name.None;
			}

			AdCtrDebug.Log ("CurrentGameAd=" + _GameAdName,AdCtrDebug.AD_DEBUG);
			if (_GameAdName == AdvertisersPlatform.Name.None)
				return;

			Advertisement ad;

			//for self ad. any platform not ready.
			if(_GameAdName == AdvertisersPlatform.Name.self){
				ad = Advertisement.Instance(AdvertisersPlatform.Name.self);
				if(!ad.IsReady(AdsType.Interstitial)){
					ad.LoadAd(AdsType.Interstitial);
				}
				if(ad.IsReady(AdsType.Interstitial)){
					ad.ShowGameAd();
				}
				CacheGameAd();
				return;
			}

			//remove first select ad name.
			List<AdvertisersPlatform.Name> adNameList = new List<AdvertisersPlatform.Name> ();
			// The back-up list holds every other configured network, so HandleBackAd never retries
			// the first pick.
			foreach( AdItem item in UmengOnlineConfig.staticGameAdList) {
				AdvertisersPlatform.Name adName = AdvertisersPlatform.NameToType(item.name);
				if (_GameAdName != adName)
				{
					adNameList.Add(adName);
				}
			}

			// The picked network shows if its instance is loaded; otherwise the back-up networks
			// are tried by weight.
			if (_AdvList.ContainsKey (_GameAdName) &&
				_AdvList [_GameAdName] != null &&
				_AdvList [_GameAdName].IsReady (AdsType.Interstitial)) {
				_AdvList [_GameAdName].ShowGameAd ();
			} else {
				HandleBackAd (adNameList);
			}
		}

		/// <summary>
		/// In get game ad failed call the method,it tries the back ads one by one in a loop.
		/// </summary>
		/// <param name="adNameList">Ad name list.</param>
		private void HandleBackAd(List<AdvertisersPlatform.Name> adNameList)
		{
			// Tries back-up networks from highest weight down and shows the first loaded one. Each
			// failed name is removed; when GetBackAd returns a name not in the list, such as self
			// when no weight is positive, Remove fails and the loop stops. Example: facebook 5 and
			// inmobi 3 are tried in that order, then the empty list gives None.
			AdvertisersPlatform.Name backAd = GetBackAd (adNameList);
			AdCtrDebug.Log ("try adName=" + backAd, AdCtrDebug.AD_DEBUG);
			while (backAd != AdvertisersPlatform.Name.None) {
				if (_AdvList.ContainsKey (backAd) &&
				    _AdvList [backAd] != null &&
				    _AdvList [backAd].IsReady (AdsType.Interstitial)) {
					_AdvList [backAd].ShowGameAd ();
					break;
				}
				if (!adNameList.Remove(backAd))
					break;
				backAd = GetBackAd(adNameList);
				AdCtrDebug.Log("try adName in loop="+backAd,AdCtrDebug.AD_DEBUG);
			}
		}

		/// <summary>
		/// Interstitial counterpart of GetBannerList: null before the delay or without items, else
		/// the items passing GetReadyForNgs, with admob and facebook weights overridden below.
		/// Unlike the banner list, parse failures give weight 0 for appended items too, and there
		/// is no ignore list.
		/// </summary>
		internal List<AdItem> GetGameAdList(){
			if (!Utils.IsOverAdDelayTime ()) {
				AdCtrDebug.Log("get game ad list fail,check over time invaild!",AdCtrDebug.AD_DEBUG);
				return null;
			}
			Dictionary<string,string> paraGameCtrl = UmengOnlineConfig.GetGameAdParams();
			var items = UmengOnlineConfig.GetGameAdItems(paraGameCtrl);
			if(items == null || items.Count == 0){
				return null;
			}
			List<AdItem> realItem = new List<AdItem> ();
			foreach (var item in items) {
				if(item==null || string.IsNullOrEmpty(item.name))
					continue;
				if (Utils.GetReadyForNgs (AdvertisersPlatform.NameToType (item.name))) {
					realItem.Add (item);
				}
			}


			// The index is clamped to the last WG_Ngs_AM entry: with entries "10" and "20", index
			// 1 and index 7 both use 20.
			if(UmengOnlineConfig.INDEX_Ngs_AM != -1)
			{
				int min = UmengOnlineConfig.INDEX_Ngs_AM > UmengOnlineConfig.WG_Ngs_AM.Length - 1 ? 
					UmengOnlineConfig.WG_Ngs_AM.Length - 1 : UmengOnlineConfig.INDEX_Ngs_AM; 

				bool hasAd = false;
				foreach (AdItem item in realItem) {
					if (item != null && !string.IsNullOrEmpty (item.name) && item.name.ToLower() == UmengOnlineConfig.ADMOB) {
						hasAd = true;
						try {
							item.weight = int.Parse (UmengOnlineConfig.WG_Ngs_AM [min]);
						} catch {
							item.weight = 0;
						}
					}
				}

				if (!hasAd) {
					AdItem item = new AdItem();
					item.name = UmengOnlineConfig.ADMOB;
					try{
						item.weight = int.Parse (UmengOnlineConfig.WG_Ngs_AM [min]);
					}catch{
						item.weight = 0;
					}
					realItem.Add (item);
				}
			}

			if (UmengOnlineConfig.INDEX_Ngs_FB != -1) {
				int min = UmengOnlineConfig.INDEX_Ngs_FB > UmengOnlineConfig.WG_Ngs_FB.Length - 1 ? 
					UmengOnlineConfig.WG_Ngs_FB.Length - 1 : UmengOnlineConfig.INDEX_Ngs_FB; 

				bool hasAd = false;
				foreach (AdItem item in realItem) {
					if (item != null && !string.IsNullOrEmpty (item.name) && item.name.ToLower() == UmengOnlineConfig.FACEBOOK) {
						hasAd = true;
						try {
							item.weight = int.Parse (UmengOnlineConfig.WG_Ngs_FB [min]);
						} catch {
							item.weight = 0;
						}
					}
				}

				if (!hasAd) {
					AdItem item = new AdItem ();
					item.name = UmengOnlineConfig.FACEBOOK;
					try{
						item.weight = int.Parse (UmengOnlineConfig.WG_Ngs_FB [min]);
					}catch{
						item.weight = 0;
					}
					realItem.Add (item);
				}
			}

			return realItem;
		}

	}
}
