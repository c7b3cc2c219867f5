// Stand-in for Unity's QualitySettings: the current quality level (default 2); nothing is rendered.
namespace UnityEngine
{
	public static class QualitySettings
	{
		static int s_Level = 2;

		public static int GetQualityLevel() { return s_Level; }
		public static void SetQualityLevel(int index) { s_Level = index; }
	}
}
