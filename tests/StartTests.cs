/*
 * Runs the real MainGame for two frames. It then checks that startup leaves a valid storage
 * device, the AwardScreen as award presenter, the three awards from Awards.xml with their icons
 * loaded, and the theme music not playing.
 */
using Awardments;
using Fentato.Engine;
using Microsoft.Xna.Framework;
using Start;
using Xunit;

namespace Tests
{
	[Collection("Game")]
	public class StartTests
	{
		readonly GameFixture fixture;

		public StartTests(GameFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void StartCreatesTheServicesAndRunsFrames()
		{
			fixture.Game.RunOneFrame();
			fixture.Game.RunOneFrame();

			Assert.True(StorageManager.Instance.HasValidStorageDevice);
			Assert.IsType<AwardScreen>(AwardsManager.Instance.Presenter);
			Assert.Equal(3, AwardsManager.Instance.AllAwards.Count);
			Assert.NotNull(AwardsManager.Instance.GetAward("FirstFlight").Icon);
			Assert.False(SoundManager.Instance.GetMusicCue("Theme").IsPlaying);
		}
	}
}
