// Stand-in for UnityEngine.Advertisements.ShowOptions (Unity Ads).
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }
}
