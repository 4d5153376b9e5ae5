/*
 * Checks camera split-screen layouts, highscore ordering and Live sign-in rules. These run against
 * shared singletons and the sign-in state, which the last test clears before it ends.
 */
using System.Collections.Generic;
using Fentato.Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace Tests
{
	public class EngineTests
	{
		[Fact]
		public void SplitScreenFillsTheArrangementsSlots()
		{
			BaseCamera a = new DebugCamera(), b = new ZoomCamera(), c = new ChaseCamera(), d = new OrbitCamera();
			CameraManager manager = CameraManager.Instance;

			// CurrentCameras always has four slots, filled according to the arrangement.
			manager.SetupSplitScreen(CameraArrangement.QuadSplit, new[] { a, b, c, d });
			Assert.Equal(new[] { a, b, c, d }, manager.CurrentCameras);
			manager.SetupSplitScreen(CameraArrangement.ThreeWayLeftSplit, new[] { d, c, b }, false);
			// In the left three-way split the second camera fills two slots, so d, c, b become d,
			// c, c, b.
			Assert.Equal(new[] { d, c, c, b }, manager.CurrentCameras);
			manager.SetupSplitScreen(CameraArrangement.ThreeWayRightSplit, new[] { a, b, c });
			// The right three-way split puts the third camera in the second slot and leaves the
			// fourth slot empty.
			Assert.Equal(new[] { a, c, b, null }, manager.CurrentCameras);
			manager.SetupSplitScreen(CameraArrangement.TopBottomSplit, new[] { d, a });
			// Top and bottom use the first and third slots.
			Assert.Equal(new[] { d, null, a, null }, manager.CurrentCameras);
			manager.SetupSplitScreen(CameraArrangement.FullScreen, new BaseCamera[] { null });
		}

		[Fact]
		public void HighscoresSortBestFirst()
		{
			List<Highscore> scores = new List<Highscore> { new Highscore { Score = 5 }, new Highscore { Score = 9 }, new Highscore { Score = 7 } };
			scores.Sort();
			// Sort uses Highscore's own ordering, which puts higher scores first.
			Assert.Equal(new long[] { 9, 7, 5 }, scores.ConvertAll(h => h.Score));
		}

		[Fact]
		public void LiveSignInIsReadFromThePlayersPad()
		{
			GamerManager gamers = new GamerManager();
			SignedInGamer.SignIn(PlayerIndex.One, true);
			SignedInGamer.SignIn(PlayerIndex.Three, false);
			try
			{
				Assert.True(gamers.IsPlayerSignedInToLive(0));
				Assert.False(gamers.IsPlayerSignedInToLive(1));
				// Player three is signed in but not to Live, so index 2 fails.
				Assert.False(gamers.IsPlayerSignedInToLive(2));

				// In co-op split screen both of the first two players must be signed in.
				GameFixture.SetField(gamers, "splitScreen", true);
				GameFixture.SetField(gamers, "cooperative", true);
				// Index 0 now fails because player two is not yet signed in.
				Assert.False(gamers.IsPlayerSignedInToLive(0));
				SignedInGamer.SignIn(PlayerIndex.Two, true);
				// Index 3 passes once the first two players are on Live, even though player four
				// is not signed in.
				Assert.True(gamers.IsPlayerSignedInToLive(3));
			}
			finally
			{
				// Everyone is signed out so that later tests start with nobody signed in.
				for (PlayerIndex player = PlayerIndex.One; player <= PlayerIndex.Four; ++player)
					SignedInGamer.SignOut(player);
			}
		}
	}
}
