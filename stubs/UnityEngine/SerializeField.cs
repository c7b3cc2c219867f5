// Stand-in for Unity's SerializeField: makes a private field serialized, so the scene loader fills it from data/.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : System.Attribute
	{
	}
}
