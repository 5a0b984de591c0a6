// Stand-in for the Unity engine (UnityEngine): SystemInfo; the device id is a setting (env UNITY_DEVICE_ID).
using System;

namespace UnityEngine
{
	public static class SystemInfo
	{
		/// <summary>The environment variable UNITY_DEVICE_ID, or a fixed id when it is unset or empty.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = Environment.GetEnvironmentVariable("UNITY_DEVICE_ID");
				return string.IsNullOrEmpty(id) ? "standin-device-0000000001" : id;
			}
		}
	}
}
