// Stand-in for the UnityEngine.UI namespace that PlaneMoveController imports; it calls nothing from it.
namespace UnityEngine.UI
{
	static class Placeholder { }
}
