// Stand-in for the Unity engine (UnityEngine): Application (scene loading, quit, platform, system language).
using System;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		WindowsPlayer = 2,
		LinuxPlayer = 13
	}

	public enum SystemLanguage
	{
		English = 10,
		Russian = 30
	}

	public static class Application
	{
		static int ftargetFrameRate = -1;

		public static int targetFrameRate
		{
			get { return ftargetFrameRate; }
			set { ftargetFrameRate = value; }
		}

		public static RuntimePlatform platform
		{
			get
			{
				if (OperatingSystem.IsWindows())
					return RuntimePlatform.WindowsPlayer;
				if (OperatingSystem.IsMacOS())
					return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}

		/// <summary>Russian when the environment's LANG starts with "ru", English otherwise.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LANG");
				if (lang != null && lang.StartsWith("ru", StringComparison.OrdinalIgnoreCase))
					return SystemLanguage.Russian;
				return SystemLanguage.English;
			}
		}

		/// <summary>At the end of the current frame the scene's objects are destroyed and scene i is built (Engine.loadScene).</summary>
		public static AsyncOperation LoadLevelAsync(int index)
		{
			Engine.loadScene(index);
			return new AsyncOperation();
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}
}
