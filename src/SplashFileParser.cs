/*
 * Fills a SplashItem from a JSON string: construct with the text, optionally swap in an item with
 * SetItem, call StartParser, then read the result with GetSplashItem. Fields are set only for keys
 * present, so absent keys keep what the item already held, except name, which falls back to a
 * default.
 */
using System;
using System.Collections.Generic;

public class SplashFileParser {
	string _content;
	SplashItem _splashitem;

public	SplashFileParser(string content) {
		_content = content;	
		_splashitem = new SplashItem();
	}

public	SplashItem GetSplashItem() {
		return _splashitem;
	}

public	void SetItem(SplashItem item) {
		_splashitem = item;
	}
		
public	void StartParser() {
		// If the result is not a dictionary, the item is left unchanged.
		var dict = ANMiniJSON.Json.Deserialize(_content) as Dictionary<string,object>;

		if (dict != null) {
			if (dict.ContainsKey("img")) {
				_splashitem.img = Convert.ToString(dict["img"]).Trim ();
			}
			if (dict.ContainsKey("action")) {
				_splashitem.action = Convert.ToString(dict["action"]).Trim();
			}	

			if (dict.ContainsKey("pname")) {
				_splashitem.pname = Convert.ToString(dict["pname"]).Trim();
			}

			if (dict.ContainsKey("duration")) {
				_splashitem.duration = Convert.ToInt32(dict["duration"]);			
			}

			if (dict.ContainsKey("filters")) {
				List<string> arr = new List<string>();
				// A value that is not a JSON array gives an empty array rather than an exception;
				// each element becomes a trimmed string.
				var list = dict["filters"] as List<object> ?? new List<object>();
				foreach (var ele in list) {
					arr.Add(Convert.ToString(ele).Trim());
				}

				_splashitem.filters = arr.ToArray();

			}

			if (dict.ContainsKey("ok")) {
				var arr = new List<string>();
				var list = dict["ok"] as List<object> ?? new List<object>();
				foreach (var ele in list) {
					arr.Add(Convert.ToString(ele).Trim());
				}
				_splashitem.ok = arr.ToArray();
			}	

			if (dict.ContainsKey("close")) {
				var arr = new List<string>();
				var list = dict["close"] as List<object> ?? new List<object>();
				foreach (var ele in list) {
					arr.Add(Convert.ToString(ele).Trim());
				}
				_splashitem.close = arr.ToArray();
			}	

			if (dict.ContainsKey("tag")) {
				// Only the whole string is trimmed before splitting on commas, so "a, b" yields
				// "a" and " b".
				_splashitem.tag = Convert.ToString (dict ["tag"]).Trim().Split (new char[]{ ',' });
			}	

			if (dict.ContainsKey("name")) {
				_splashitem.name = Convert.ToString(dict["name"]).Trim();
			} else {
				// A missing name resets to the default even when SetItem supplied an item with its
				// own name.
				_splashitem.name = "Featured Game";
			}

			if (dict.ContainsKey("title")) {
				_splashitem.title = Convert.ToString(dict["title"]).Trim();
			}	

			if (dict.ContainsKey("desc")) {
				_splashitem.description = Convert.ToString (dict ["desc"]).Trim ();
			}
		} 
	}
}
