/*
 * Event data carrying a text message about why an ad failed to load.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
