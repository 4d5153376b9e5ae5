/*
 * Tests saving and loading through StorageManager and GhostHighscoreComponent, each test using its
 * own temporary root folder. The constructor records the game's component count and points
 * SaveDevice at that folder. Dispose removes the components a test added and restores the previous
 * storage singleton and root folder. It also deletes the folder, whether a test left it as a file
 * or a directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using EasyStorage;
using Fentato.Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Net;
using Xunit;

namespace Tests
{
	[Collection("Game")]
	public class StorageTests : IDisposable
	{
		readonly GameFixture fixture;
		readonly StorageManager started = StorageManager.Instance;
		readonly GameComponentCollection components;
		readonly int componentCount;
		/// <summary>
		/// A new GUID per test instance keeps tests from reading each other's files.
		/// </summary>
		readonly string folder = Path.Combine(Path.GetTempPath(), "storagetests-" + Guid.NewGuid());

		public StorageTests(GameFixture fixture)
		{
			this.fixture = fixture;
			components = fixture.Game.Components;
			componentCount = components.Count;
			SaveDevice.RootFolder = folder;
		}

		public void Dispose()
		{
			while (components.Count > componentCount)
				components.RemoveAt(componentCount);
			GameFixture.SetField(typeof(StorageManager), "instance", started);
			SaveDevice.RootFolder = fixture.StorageFolder;
			if (File.Exists(folder))
				File.Delete(folder);
			else if (Directory.Exists(folder))
				Directory.Delete(folder, true);
		}

		string SavedFile(string name)
		{
			// Shared save files land in the GameData directory under the root folder.
			return Path.Combine(folder, "GameData", name);
		}

		static Highscore Score(string gamer, long score, bool global)
		{
			return new Highscore { Gamer = gamer, Score = score, EventName = "Race", IsGlobal = global, IsLocal = !global };
		}

		GhostHighscoreComponent StartHighscores(List<Highscore> defaults, List<Ghost> ghosts)
		{
			// A new storage singleton is made over the game's components. The device prompt comes
			// last, after the component is added and given its event, defaults, ghosts and a
			// ten-second save interval.
			StorageManager.CreateInstance(components);
			GhostHighscoreComponent highscores = new GhostHighscoreComponent(fixture.Game);
			components.Add(highscores);
			highscores.SetEventList(new[] { "Race" }, new Dictionary<string, List<int>>(), defaults, ghosts);
			highscores.TimeBetweenSaves = 10;
			StorageManager.Instance.PromptForDevice();
			return highscores;
		}

		static void Frame(HighscoreComponent highscores, float seconds)
		{
			// Storage updates before the component, the same order as in MainGame, where
			// components update after StorageManager.
			StorageManager.Instance.Update();
			highscores.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds)));
		}

		static string[] Table(List<Highscore> table)
		{
			return table.Select(h => h.Rank + " " + h.Gamer + " " + h.Score).ToArray();
		}

		[Fact]
		public void ScoresAndGhostsSaveAfterTimeBetweenSavesAndReadBack()
		{
			List<Highscore> defaults = new List<Highscore> { Score("Ann", 100, true), Score("Bob", 300, true), Score("Cy", 200, false) };
			GhostHighscoreComponent highscores = StartHighscores(defaults, new List<Ghost> { new Ghost(new byte[] { 1, 2, 3 }, 300) });

			Frame(highscores, 0);
			Assert.True(highscores.HasReadFile);
			// Only global scores enter this table, ranked by score: Bob's 300 comes before Ann's
			// 100, and Cy's local 200 is left out.
			Assert.Equal(new[] { "1 Bob 300", "2 Ann 100" }, Table(highscores.aggregateGlobalHighscores_));
			highscores.SaveSoon();
			Frame(highscores, 9);
			// Nine of the ten seconds between saves have passed, so nothing is written yet.
			Assert.False(File.Exists(SavedFile("GlobalScores.xml")));
			Frame(highscores, 1);
			// The tenth second is reached in the previous frame, and the files are checked after
			// one more frame.
			Frame(highscores, 0);
			Assert.True(File.Exists(SavedFile("LocalScores.xml")));
			Assert.True(File.Exists(SavedFile("GlobalGhosts.dat")));

			GhostHighscoreComponent reloaded = StartHighscores(new List<Highscore>(), new List<Ghost>());
			Frame(reloaded, 0);
			// Two frames pass before the saved tables are compared.
			Frame(reloaded, 0);
			Assert.Equal(new[] { "1 Bob 300", "2 Ann 100" }, Table(reloaded.aggregateGlobalHighscores_));
			Assert.Equal(new[] { "1 Cy 200" }, Table(reloaded.aggregateLocalHighscores_));
			// The ghost is stored against its highscore, here Bob's 300, which is the top global
			// entry.
			Assert.Equal(new byte[] { 1, 2, 3 }, reloaded.globalGhosts_[reloaded.aggregateGlobalHighscores_[0]].CompressedGhost);
		}

		[Fact]
		public void NoSaveOnceTheComponentIsDisabled()
		{
			GhostHighscoreComponent highscores = StartHighscores(new List<Highscore> { Score("Ann", 100, true) }, new List<Ghost>());
			Frame(highscores, 0);
			highscores.SaveSoon();
			highscores.Enabled = false;
			// Sixty seconds pass, well over the save interval, yet nothing is written while the
			// component is disabled.
			Frame(highscores, 60);
			Assert.False(File.Exists(SavedFile("GlobalScores.xml")));
		}

		[Fact]
		public void NewScoresAreRankedAndDepartedGamersPurged()
		{
			GhostHighscoreComponent highscores = new GhostHighscoreComponent(fixture.Game);
			highscores.AddNewScore(Score("Ann", 5, true));
			highscores.AddNewScore(Score("Bob", 9, true));
			// A second, identical Bob 9 adds nothing.
			highscores.AddNewScore(Score("Bob", 9, true));
			highscores.AddNewScore(new Highscore { Gamer = "Dee", Score = 1, EventName = "Climb", IsGlobal = true });
			highscores.AddNewScore(Score("Cy", 5, true));
			// Ranks are kept per event: Dee is first in Climb, and Cy ties Ann at 5 but ranks
			// after her.
			Assert.Equal(new[] { "1 Bob 9", "2 Ann 5", "1 Dee 1", "3 Cy 5" }, Table(highscores.aggregateGlobalHighscores_));
			highscores.AddNewScore(Score("Fay", 6, false));
			highscores.AddNewScore(new Highscore { Gamer = "Gus", Score = 7, EventName = "Race", IsGlobal = true, IsLocal = true });
			// Gus at 7 is marked both global and local, so he lands in both tables and pushes Ann
			// to 3 and Cy to 4. Fay's local 6 stays out of the global table.
			Assert.Equal(new[] { "1 Bob 9", "2 Gus 7", "3 Ann 5", "1 Dee 1", "4 Cy 5" }, Table(highscores.aggregateGlobalHighscores_));
			Assert.Equal(new[] { "1 Gus 7", "2 Fay 6" }, Table(highscores.aggregateLocalHighscores_));

			NetworkGamer leaving = new NetworkGamer(), staying = new NetworkGamer();
			List<NetworkGamer>[] queues = { highscores.scoreSend_, highscores.hashSend_, highscores.ghostRequestSend_, highscores.ghostSend_,
				highscores.ghostReceiveBuffer_, highscores.waitingForGhostRequests_, highscores.sentFinishedTo_, highscores.finishedGhostRequests_ };
			foreach (List<NetworkGamer> queue in queues)
				queue.AddRange(new[] { leaving, staying, leaving });
			// The private method is invoked by reflection. Each queue held the leaving gamer
			// twice, and every copy is expected to be gone.
			typeof(GhostHighscoreComponent).GetMethod("RemoveGamerFromSendData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(highscores, new object[] { leaving });
			foreach (List<NetworkGamer> queue in queues)
				Assert.Equal(new[] { staying }, queue);
		}

		[Fact]
		public void SettingsAreReadOnceTheirDeviceIsChosen()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(SavedFile("Settings.xml")));
			using (Stream stream = File.Create(SavedFile("Settings.xml")))
				new XmlSerializer(typeof(SavedSettings)).Serialize(stream, new SavedSettings { windowWidth = 640 });
			// Player two's settings sit in a folder named Two under the root, beside the shared
			// GameData folder.
			string playerFile = Path.Combine(folder, "Two", "GameData", "PlayerSettings.xml");
			Directory.CreateDirectory(Path.GetDirectoryName(playerFile));
			using (Stream stream = File.Create(playerFile))
				new XmlSerializer(typeof(PlayerSavedSettings)).Serialize(stream, new PlayerSavedSettings { invertY = 1 });

			StorageManager.CreateInstance(components);
			StorageManager storage = StorageManager.Instance;
			// PlayerSettings is indexed from zero, so PlayerIndex.Two is [1] and Three is [2].
			PlayerSavedSettings threeDefaults = storage.PlayerSettings[2];
			storage.Update();
			// With no device prompted yet, Update reads nothing and the default width of 0 stays.
			Assert.Equal(0, storage.Settings.windowWidth);

			storage.PromptForDevice();
			storage.PromptForPlayerDevice(PlayerIndex.Two);
			storage.PromptForPlayerDevice(PlayerIndex.Three);
			storage.Update();
			Assert.Equal(640, storage.Settings.windowWidth);
			Assert.True(storage.HasValidPlayerStorageDevice(PlayerIndex.Two));
			Assert.Equal(1, storage.PlayerSettings[1].invertY);
			// Player three has no file, so its defaults object is kept as it was. Player four was
			// never prompted and has no device.
			Assert.Same(threeDefaults, storage.PlayerSettings[2]);
			Assert.False(storage.HasValidPlayerStorageDevice(PlayerIndex.Four));
		}

		[Fact]
		public void AFolderThatCannotBeUsedIsRejected()
		{
			// A file at the root path leaves no folder to use, so both prompts end rejected and
			// SaveScores reports false.
			File.WriteAllText(folder, "not a folder");
			StorageManager.CreateInstance(components);
			StorageManager storage = StorageManager.Instance;

			storage.PromptForDevice();
			storage.PromptForPlayerDevice(PlayerIndex.Two);
			Assert.True(storage.DeviceRejected);
			Assert.True(storage.PlayerDeviceRejected(PlayerIndex.Two));
			Assert.False(storage.HasValidStorageDevice);
			Assert.False(storage.SaveScores(new List<Highscore>(), new List<Highscore>(), delegate { }));
		}
	}
}
