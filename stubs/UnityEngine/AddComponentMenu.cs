// Stand-in for Unity's AddComponentMenu: the editor menu path of a script; only recorded here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : System.Attribute
	{
		public AddComponentMenu(string menuName) { componentMenu = menuName; }

		public string componentMenu { get; private set; }
	}
}
