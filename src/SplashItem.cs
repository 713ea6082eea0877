/*
 * Holds one splash entry's parsed fields; CompareTo orders items by index ascending, treats null
 * as smaller, and throws for objects of other types.
 */
using System;


public class SplashItem : IComparable {
		public string img;
		public string action;
        public string[] close;
        public string[] ok;
		public int duration;
		public string pname;
        public string[] filters;
        public string imgcache;
		public int index;
        public string optin;
        public string optout;
        public string description;
		public string[] tag;
		public int hit;
		public string name = "Featured Game";
		public string title = "Free Good Game";

	public int CompareTo(object obj) {
		if (obj == null) return 1;
		SplashItem item = obj as SplashItem;
		if (item != null) {
			// The sign of the difference decides order: index 2 against 5 gives -3, so the first
			// sorts earlier.
			return index - item.index;
		} else {
			throw new ArgumentException("Object is not a Temperature");
		}
	}
}
