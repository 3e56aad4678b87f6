// Stand-in for Unity Analytics: each custom event is printed with its data.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Cloud.Analytics
{
	public static class UnityAnalytics
	{
		public static void CustomEvent (string customEventName, IDictionary<string, object> eventData)
		{
			Debug.Log ("Analytics: " + customEventName + (eventData == null ? string.Empty : " " + string.Join (", ", eventData.Select (pair => pair.Key + "=" + pair.Value))));
		}
	}
}
