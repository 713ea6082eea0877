/*
 * Holds a process-wide debug switch and a logging helper that prints tagged lines to the Unity
 * console once OpenDebug has been called; nothing in this class turns the switch off again. The
 * public type strings are category tags passed as the type argument of Log.
 */
using SolneDex.Advertisement;
using System.Runtime.CompilerServices;
using UnityEngine;

public class AdCtrDebug
{
    //debug开关
    private static bool _isDebug = false;

	private static readonly string SDKVERSION = "1.0.0";
	private static readonly string FLAG       = "GameAd_Sdk:";
	
	public static readonly string AD_DEBUG        = "interstitialType:=>";
	public static readonly string BANNER_DEBUG    = "bannerType:=>";
	public static readonly string NATIVE_DEBUG    = "antiveType:=>";
	public static readonly string ICONAD_DEBUG    = "IconAdType:=>";
	public static readonly string UMENG_DEBUG     = "UmengType:=>";
    public static readonly string ADMSG_DEBUG     = "AdMsgType:=>";

    public static void OpenDebug()
    {
        _isDebug = true;
    }

    public static bool IsOpenedDebug()
    {
        return _isDebug;
    }
    
    public static bool getDebug()
    {
        return _isDebug;
    }

    public static void Log(string str,string type)
    {
        // Example: Log("x", BANNER_DEBUG) prints "GameAd_Sdk:bannerType:=> x"; a null or empty
        // message prints nothing.
        if (_isDebug == true && !string.IsNullOrEmpty(str))
        {
            Debug.Log(FLAG + type + " " + str);
        }
    }
}
