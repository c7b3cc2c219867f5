// Stand-in for Unity's Shader: only the global shader LOD limit, which the quality scripts set.
namespace UnityEngine
{
	public sealed class Shader
	{
		static int s_GlobalMaximumLOD = int.MaxValue;

		Shader() { }

		public static int globalMaximumLOD { get { return s_GlobalMaximumLOD; } set { s_GlobalMaximumLOD = value; } }
	}
}
