/*
 * Starting the game must initialise the ad SDK, register the AdVedioCallBack handler name, and
 * land in the Menu scene in its loading state.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class LaunchTests : Harness
	{
		[Fact]
		public void LaunchInitialisesTheAdSdkAndLoadsTheMenuInItsLoadingState()
		{
			Start();
			Run("wait 0.2");
			Assert.Contains("AmostApse.init()", log.ToString());
			Assert.Contains("AmostApse.setHandleName(\"AdVedioCallBack\")", log.ToString());
			Assert.Equal("Menu", Application.loadedLevelName);
			Assert.Equal(MenuUIState.loading, MenuBackController.instance.curstate);
		}
	}
}
