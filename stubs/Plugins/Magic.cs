// Stand-in for the third-party namespace Magic that UpgradeUI and UplineUI import; they call nothing from it.
namespace Magic
{
	static class Placeholder { }
}
