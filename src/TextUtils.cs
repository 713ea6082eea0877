/*
 * Parses text made of brace-wrapped key=value pairs into a string dictionary.
 */
using System.Collections.Generic;

public class TextUtils
{
    public TextUtils()
    {
    }
			//"id_map" = "{id = 1},{bt = 2},kr = 3"
	public static Dictionary<string, string> parseParams(string inputStr)
	{
					Dictionary<string, string> map = new Dictionary<string, string> ();
					if (inputStr != null && !string.IsNullOrEmpty (inputStr.Trim ())) {
							inputStr = inputStr.Trim ();
							int start = -1;
							int end = -1;
							// Each pass takes the first {...} and drops everything up to its '}'.
							// For "{id = 1},{bt = 2},kr = 3" the map holds id to 1 and bt to 2,
							// and the unbraced kr is ignored.
							while (((start = inputStr.IndexOf ('{')) >= 0) && (((end = inputStr.IndexOf ('}', start)) > 0))) {
									string pair = inputStr.Substring (start + 1, end - start - 1);
									if (pair != null) {
						// A pair with no '=' or with '=' first is skipped, and a repeated key
						// makes Add throw.
						if (pair.IndexOf ("=") > 0) {
											int idx = pair.IndexOf ("=");
											string key = pair.Substring (0, idx).Trim ();
											string value = pair.Substring (idx + 1).Trim ();
											map.Add (key, value);
										}
									}
									inputStr = inputStr.Substring (end + 1);
							}
					}
					return map;
			}
}
