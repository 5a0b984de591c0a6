// Stand-in for the Unity engine's navigation (UnityEngine): agents that walk straight to their destination, and inert obstacles.
using System;

namespace UnityEngine
{
	public enum NavMeshObstacleShape
	{
		Capsule = 0
	}

	/// <summary>
	/// No nav mesh: SetDestination plans a straight line at once (pathPending is always false) and
	/// remainingDistance becomes the distance left. Each frame while enabled (Update) the transform
	/// moves toward the destination by speed * Time.deltaTime, landing exactly on it at the end;
	/// then remainingDistance is 0 and velocity zero. velocity is the last step's direction times
	/// speed while moving, and zero while the agent is disabled. Obstacles and other agents are
	/// not avoided.
	/// </summary>
	public class NavMeshAgent : Behaviour
	{
		[SerializeField]
		private float fspeed = 3.5f;
		[SerializeField]
		private float fradius = 0.5f;
		[SerializeField]
		private float fheight = 2;

		private Vector3 fdestination;
		private bool fhasPath;
		private float fremainingDistance;
		private Vector3 fvelocity;

		public float radius
		{
			get { return fradius; }
		}

		public float height
		{
			get { return fheight; }
		}

		public bool pathPending
		{
			get { return false; }
		}

		public float remainingDistance
		{
			get { return fremainingDistance; }
		}

		public Vector3 velocity
		{
			get { return enabled ? fvelocity : Vector3.zero; }
		}

		public bool SetDestination(Vector3 target)
		{
			fdestination = target;
			fhasPath = true;
			fremainingDistance = Vector3.Distance(transform.position, target);
			return true;
		}

		private void Update()
		{
			if (!fhasPath) {
				fvelocity = Vector3.zero;
				return;
			}
			Vector3 p = transform.position;
			float left = Vector3.Distance(p, fdestination);
			float step = fspeed * Time.deltaTime;
			if (left <= step) {
				transform.position = fdestination;
				fhasPath = false;
				fremainingDistance = 0;
				fvelocity = Vector3.zero;
				return;
			}
			Vector3 d = fdestination - p;
			Vector3 dir = new Vector3(d.x / left, d.y / left, d.z / left);
			transform.position = p + dir * step;
			fremainingDistance = left - step;
			fvelocity = dir * fspeed;
		}
	}

	/// <summary>Carries its settings only: agents here do not avoid anything.</summary>
	public class NavMeshObstacle : Behaviour
	{
		[SerializeField]
		private NavMeshObstacleShape fshape = NavMeshObstacleShape.Capsule;
		[SerializeField]
		private float fradius = 0.5f;
		[SerializeField]
		private float fheight = 2;

		public NavMeshObstacleShape shape
		{
			get { return fshape; }
			set { fshape = value; }
		}

		public float radius
		{
			get { return fradius; }
			set { fradius = value; }
		}

		public float height
		{
			get { return fheight; }
			set { fheight = value; }
		}
	}
}
