// Stand-in for the Unity Ads service (UnityEngine.Advertisements): prints what would be sent.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Initialize(string appId)
		{
			Console.WriteLine("Ads: initialize " + appId);
		}
	}
}
