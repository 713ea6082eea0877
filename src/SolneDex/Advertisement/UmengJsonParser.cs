using UnityEngine;
using System;
using System.Collections.Generic;
using ANMiniJSON;

namespace SolneDex.Advertisement
{
	public class UmengJsonParser
	{
		public UmengJsonParser ()
		{
		}

		/// <summary>
		/// Analysis the specified main params.
		/// 主参数并不是要解析的参数【仅限调用解析方法】
		/// </summary>
		/// <param name="key">Key.</param>
		public static Dictionary<string,string> getMainParamsByKey (string key)
		{

			// Always returns a dictionary, never null. It is empty when the parameter is missing
			// or unreadable.
			Dictionary<string,string> par_map = new Dictionary<string,string> ();
			string json_main_params = UmengOnlineConfig.GetUmengParams (key);
			if (!string.IsNullOrEmpty (json_main_params)) {
				Dictionary<string,object> jsonMap = ANMiniJSON.Json.Deserialize (json_main_params) as Dictionary<string,object>;
				if (jsonMap == null || jsonMap.Count == 0) {
					AdCtrDebug.Log ("get umeng main params map fail!  tmp size invalid", AdCtrDebug.AD_DEBUG);
				}
				// Non-object JSON leaves jsonMap null. The loop then throws, the catch logs it, and
				// an empty map is returned. Every value is flattened to a string.
				try {
					foreach (KeyValuePair<string,object> each in jsonMap) {
						par_map.Add (each.Key, Convert.ToString (each.Value));
					}
				} catch (Exception e) {
					AdCtrDebug.Log ("get umeng  data error,ex=" + e.Message, AdCtrDebug.UMENG_DEBUG);
				}
			}
			return par_map;
		}
	}
}
