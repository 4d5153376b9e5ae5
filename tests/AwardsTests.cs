/*
 * Drives AwardsManager through completion, presentation, icon and image loading, saved progress
 * and events. Real AwardScreen presenters are built on the shared game fixture. The constructor
 * and Dispose swap the manager singleton through its private static field, so the game's own
 * manager is back in place once each test ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Awardments;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Start;
using Xunit;

namespace Tests
{
	[Collection("Game")]
	public class AwardsTests : IDisposable
	{
		readonly GameFixture fixture;
		/// <summary>
		/// This is captured before the constructor body clears the singleton, because field
		/// initialisers run first.
		/// </summary>
		readonly AwardsManager started = AwardsManager.Instance;
		readonly AwardsManager manager;

		public AwardsTests(GameFixture fixture)
		{
			this.fixture = fixture;
			// Every test gets a fresh manager, with no presenter, queue or handlers from another.
			GameFixture.SetField(typeof(AwardsManager), "instance", null);
			manager = AwardsManager.Instance;
		}

		public void Dispose()
		{
			GameFixture.SetField(typeof(AwardsManager), "instance", started);
		}

		static List<AwardDescriptor> ContentAwards()
		{
			// Reads the same definitions the game loads, so names such as FirstFlight and
			// Collector come from that file.
			using (Stream stream = TitleContainer.OpenStream("Content/Awards.xml"))
				return (List<AwardDescriptor>)new XmlSerializer(typeof(List<AwardDescriptor>)).Deserialize(stream);
		}

		static AwardDescriptor Descriptor(string name, int required)
		{
			return new AwardDescriptor { Name = name, RequiredProgress = required };
		}

		static GameTime Seconds(float seconds)
		{
			// Only elapsed time matters to AwardScreen.Update, so the total is left at zero.
			return new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds));
		}

		AwardScreen NewScreen()
		{
			return new AwardScreen(fixture.Game.Content, new SpriteBatch(fixture.Game.GraphicsDevice));
		}

		[Fact]
		public void AwardsCompletedTogetherAreShownOneAfterTheOther()
		{
			manager.Initialise(ContentAwards(), null);
			AwardScreen screen = NewScreen();
			manager.Presenter = screen;
			Award first = manager.GetAward("FirstFlight");
			Award second = manager.GetAward("Collector");

			manager.IncrementAwardProgress(first);
			manager.SetMinimumAwardProgress(second, 10);
			// Both awards complete in the same frame, but only the first is presented. The second
			// one's image stays unloaded while it waits.
			manager.Update();
			Assert.True(screen.IsShowingAwardCompleted());
			Assert.Equal(32, first.Image.Width);
			Assert.Null(second.Image);
			screen.Draw(Seconds(0));

			// 2.5 of the 3 seconds pass, so the screen still holds the first award and the manager
			// has nothing to hand on.
			screen.Update(Seconds(AwardScreen.ShowSeconds - 0.5f));
			manager.Update();
			Assert.Null(second.Image);

			// One more second brings the total to 3.5, past ShowSeconds, so the screen drops the
			// award. Only the manager's next Update passes the second award on.
			screen.Update(Seconds(1));
			Assert.Null(first.Image);
			manager.Update();
			Assert.NotNull(second.Image);
			Assert.True(screen.IsShowingAwardCompleted());
		}

		[Fact]
		public void IconsLoadForEveryAwardThatNamesOneAndImagesReload()
		{
			List<AwardDescriptor> awards = ContentAwards();
			awards.Add(Descriptor("NoArt", 1));
			manager.Initialise(awards, null);

			manager.LoadAwardIcons(fixture.Game.Content);
			// Every award except NoArt names an icon in the content, and NoArt's icon is expected
			// to stay null without failing the load.
			foreach (Award award in manager.AllAwards)
				Assert.Equal(award.Name != "NoArt", award.Icon != null);

			Award glide = manager.GetAward("LongGlide");
			glide.LoadImage(fixture.Game.Content);
			// NullImages releases loaded images, and LoadImage can load them again afterwards.
			manager.NullImages();
			Assert.Null(glide.Image);
			glide.LoadImage(fixture.Game.Content);
			Assert.NotNull(glide.Image);
		}

		[Fact]
		public void SavedProgressSkipsUnknownNamesIsNotCappedAndRoundTrips()
		{
			manager.Initialise(new List<AwardDescriptor> { Descriptor("A", 3), Descriptor("Zero", 0) },
				new List<AwardProgress> { new AwardProgress { Name = "A", Progress = 7 }, new AwardProgress { Name = "Gone", Progress = 1 } });

			// Saved progress of 7 is kept above the required 3, while the unknown Gone entry is
			// dropped.
			Assert.Equal(7, manager.GetAward("A").Progress);
			Assert.True(manager.GetAward("Zero").IsComplete);
			Assert.Throws<KeyNotFoundException>(() => manager.GetAward("Gone"));

			XmlSerializer serializer = new XmlSerializer(typeof(List<AwardProgress>));
			StringWriter writer = new StringWriter();
			serializer.Serialize(writer, manager.GetAwardProgress());
			List<AwardProgress> read = (List<AwardProgress>)serializer.Deserialize(new StringReader(writer.ToString()));
			// Progress is written back in definition order, including Zero at 0.
			Assert.Equal(new[] { "A 7", "Zero 0" }, read.Select(p => p.Name + " " + p.Progress));
		}

		[Fact]
		public void ProgressEventsFireOnlyWhenProgressRisesAndCompleteOnce()
		{
			manager.Initialise(new List<AwardDescriptor> { Descriptor("A", 3), Descriptor("B", 5) }, null);
			List<string> events = new List<string>();
			manager.AwardProgressed += award => events.Add(award.Name + " progressed " + award.Progress);
			manager.AwardCompleted += award => events.Add(award.Name + " completed");
			Award a = manager.GetAward("A");

			// Step by step: setting 2 raises progress, and 1 is lower so nothing fires. The first
			// increment reaches 3 and completes A. The second increment and the later 9 change
			// nothing. B jumps only to its required 5 and completes, so raised progress is capped
			// at the requirement.
			manager.SetMinimumAwardProgress(a, 2);
			manager.SetMinimumAwardProgress(a, 1);
			manager.IncrementAwardProgress(a);
			manager.IncrementAwardProgress(a);
			manager.SetMinimumAwardProgress(a, 9);
			manager.SetMinimumAwardProgress(manager.GetAward("B"), 9);

			Assert.Equal(new[] { "A progressed 2", "A progressed 3", "A completed", "B progressed 5", "B completed" }, events);
			Assert.Equal(3, a.Progress);
		}

		[Fact]
		public void ANewPresenterGetsTheAwardTheOldOneWasShowing()
		{
			// Loaded twice, as a reload of the definitions does; the award is still shown once.
			manager.Initialise(new List<AwardDescriptor> { Descriptor("A", 1) }, null);
			manager.Initialise(new List<AwardDescriptor> { Descriptor("A", 1) }, null);
			AwardScreen old = NewScreen();
			AwardScreen replacement = NewScreen();
			manager.Presenter = old;
			// With a presenter already set, the completion is shown straight away, before any
			// Update.
			manager.IncrementAwardProgress(manager.GetAward("A"));
			Assert.True(old.IsShowingAwardCompleted());

			// The new presenter stays idle until the manager's next Update hands it the award.
			manager.Presenter = replacement;
			Assert.False(replacement.IsShowingAwardCompleted());
			manager.Update();
			Assert.True(replacement.IsShowingAwardCompleted());

			replacement.Update(Seconds(AwardScreen.ShowSeconds + 1));
			// Once the replacement's time is over, the manager's Update gives it nothing more.
			manager.Update();
			Assert.False(replacement.IsShowingAwardCompleted());
		}
	}
}
