using UnityEngine;

#pragma warning disable 1591

public class IntentAndroidUtility
{
	/// <summary>
	/// market protocol like: market://
	/// </summary>
	public static readonly string marketProtocl = string.Concat('m',"arket://");

	/// <summary>
	/// 应用市场指定应用的详情前缀
	/// </summary>
	public static readonly string marketDetailPrefix = marketProtocl + string.Concat("details?",'i',"d=");

	/// <summary>
	/// google play web 服务器
	/// </summary>
	public static readonly string googlePlayWeb = "https://play.google.com/store/apps/details?id=";

	/// <summary>
	/// A null url returns at once; any other url is accepted without further action.
	/// </summary>
	public static void openMarket(string urlStr)
	{
		if (urlStr == null)
		{
			return;
		}
		
	}
	
	public static void openMarket(string urlStr, string pname)
	{
		
	}
	
	/// <summary>
	/// Always reports that Google Play is unavailable.
	/// </summary>
	public static bool IsGooglePlayEnable()
	{
		return false;
	}
}

#pragma warning restore 1591
