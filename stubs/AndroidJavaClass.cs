// Stand-in for Unity's Android bridge and the ad plug-in GameUI reaches through it: an ad service,
// not rebuilt. Each static call is only recorded as "class.method" for the host to show.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        public static readonly List<string> calls = new List<string>();
        readonly string className;

        public AndroidJavaClass(string className) { this.className = className; }
        public void CallStatic(string methodName, params object[] args) { calls.Add(className + "." + methodName); }
    }
}
