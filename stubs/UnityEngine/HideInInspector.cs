// Stand-in for Unity's HideInInspector: hides a serialized field from the inspector; it is still filled from data/.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : System.Attribute
	{
	}
}
