using UnityEngine;
using Xunit;

namespace Tests {
	public class StartTests : HostTest {

		[Fact]
		public void SplashWaitsForItsDelayThenOpensTheIntro () {
			Run ("wait 0.9");
			Assert.Equal ("Splash", Engine.ActiveSceneName);
			Run ("wait 0.2");
			Assert.Equal ("Intro", Engine.ActiveSceneName);
			Assert.NotNull (GameObject.Find ("GameControll"));
		}
	}
}
