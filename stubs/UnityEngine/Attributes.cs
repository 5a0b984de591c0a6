// Stand-in for the Unity engine (UnityEngine): the inspector and serialization attributes.
using System;

namespace UnityEngine
{
	/// <summary>Hides a field in the inspector; it is still serialized.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	/// <summary>A heading shown above a field in the inspector (there is no inspector here).</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	/// <summary>Serializes a non-public field (copied by Instantiate, settable from prefab data).</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
