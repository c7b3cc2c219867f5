// Stand-in for Unity's RenderSettings: the scene's fog and skybox settings, held but not drawn.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static Color fogColor { get; set; }
		public static float fogStartDistance { get; set; }
		public static Material skybox { get; set; }
	}
}
