// Stand-in for the Unity engine (UnityEngine): Behaviour, a component that can be enabled and gets the player loop's messages.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool fenabled = true;
		/// <summary>Awake has run.</summary>
		internal bool fawake;
		/// <summary>OnEnable has run and OnDisable not since.</summary>
		internal bool fon;
		/// <summary>Start has run (or is running).</summary>
		internal bool fstarted;

		/// <summary>Switching it while the object is active in the scene sends OnEnable / OnDisable.</summary>
		public bool enabled
		{
			get { return fenabled; }
			set
			{
				if (fenabled == value)
					return;
				fenabled = value;
				Engine.enabledChanged(this);
			}
		}

		public bool isActiveAndEnabled { get { return fenabled && fgameObject != null && fgameObject.live; } }
	}
}
