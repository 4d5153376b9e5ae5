/*
 * Manages saved data on an EasyStorage shared device, which also serves the main player, and on a
 * device for each other player, created when first needed. Selecting a device only raises a flag;
 * Update then reads Settings.xml or PlayerSettings.xml once the matching device is ready. High
 * scores are kept as two XML lists, global and local, and ghosts as two binary files. Every load
 * and save returns false when no device is ready. CreateInstance must run first, since Instance is
 * null until then.
 */
using System;
using System.Collections.Generic;
using System.IO;

using EasyStorage;

using System.IO.Compression;
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;

namespace Fentato.Engine
{
	public partial class StorageManager
	{
		// Singleton
		private static StorageManager instance = null;

		public bool DeviceRejected
		{
			get { return deviceRejected; }
		}

		public bool AllowGarbageCreation
		{
			get { return saveDevice != null ? saveDevice.AllowGarbageCreation : false; }
			set	{ if (saveDevice != null) saveDevice.AllowGarbageCreation = value; }
		}

		/// <summary>
		/// The main player's answer comes from the shared device's flag, since that player has no
		/// device of their own.
		/// </summary>
		public bool PlayerDeviceRejected(PlayerIndex player)
		{
			if (player == mainPlayer)
				return deviceRejected;
			else
				return playerDeviceRejected[(int)player];
		}

		public SavedSettings Settings
		{
			get { return settings; }
		}

		public static StorageManager Instance
		{
			get { return instance; }
		}

		public PlayerSavedSettings[] PlayerSettings
		{
			get { return playerSettings; }
		}

		public static void CreateInstance(GameComponentCollection components)
		{
			instance = new StorageManager(components);
		}

		/// <summary>
		/// Private, so the only way in is CreateInstance, which replaces any earlier instance.
		/// </summary>
		private StorageManager(GameComponentCollection components)
		{
			this.components = components;
			saveDevice = new SharedSaveDevice();
			// Selecting a device clears the rejected flag and asks for the settings to be read on
			// the next Update; cancelling sets the flag.
			saveDevice.DeviceSelected += OnDeviceSelected;
			saveDevice.DeviceSelectorCanceled += delegate { deviceRejected = true; };
			components.Add(saveDevice);

			// The per-player arrays are indexed by (int)PlayerIndex and sized to
			// InputManager.MaxInputs, which is 4; each player starts with default settings.
			playerSaveDevices = new PlayerSaveDevice[InputManager.MaxInputs];
			playerSettings = new PlayerSavedSettings[InputManager.MaxInputs];
			for (int i = 0; i < playerSettings.Length; ++i)
				playerSettings[i] = new PlayerSavedSettings();
			loadPlayerSettingsASAP = new bool[InputManager.MaxInputs];
			playerDeviceRejected = new bool[InputManager.MaxInputs];
			settings = new SavedSettings();
			mainPlayer = PlayerIndex.One;
			storageContainer = "GameData";
		}

		public bool HasValidStorageDevice
		{
			get { return saveDevice.IsReady; }
		}

		/// <summary>
		/// Chooses the shared device, which also serves the main player.
		/// </summary>
		public void PromptForDevice()
		{
			saveDevice.PromptForDevice();
		}

		/// <summary>
		/// Once selected, the player's device asks for that player's settings.
		/// </summary>
		void CreatePlayerDevice(PlayerIndex player, bool addToComponents)
		{
			PlayerSaveDevice device = new PlayerSaveDevice(player);
			// Captures player, so each device's handlers touch only that player's slot.
			device.DeviceSelected += delegate
			{
				LoadPlayerSettingsASAP(player);
				playerDeviceRejected[(int)player] = false;
			};
			device.DeviceSelectorCanceled += delegate { playerDeviceRejected[(int)player] = true; };
			if (addToComponents)
				components.Add(device);
			playerSaveDevices[(int)player] = device;
		}

		/// <summary>
		/// Call once per frame: reads the settings asked for once their device is ready, keeping the
		/// defaults where there is no file.
		/// </summary>
		public void Update()
		{
			// Each flag is cleared before reading, so the file is read once for each device
			// selection.
			if (loadSettingsASAP && HasValidStorageDevice)
			{
				loadSettingsASAP = false;
				// When nothing was read, Read returns null and the current settings stay.
				settings = Read<SavedSettings>(saveDevice, settingsFile) ?? settings;
			}
			for (int i = 0; i < loadPlayerSettingsASAP.Length; ++i)
			{
				if (loadPlayerSettingsASAP[i] && HasValidPlayerStorageDevice((PlayerIndex)i))
				{
					loadPlayerSettingsASAP[i] = false;
					playerSettings[i] = Read<PlayerSavedSettings>(playerSaveDevices[i], playerSettingsFile) ?? playerSettings[i];
				}
			}
		}

		/// <summary>
		/// result stays null unless the device's load calls the delegate; T must be a class so that
		/// null can mean nothing was read.
		/// </summary>
		T Read<T>(SaveDevice device, string fileName) where T : class
		{
			T result = null;
			device.Load(storageContainer, fileName, delegate(Stream stream) { result = (T)new XmlSerializer(typeof(T)).Deserialize(stream); });
			return result;
		}

		/// <summary>
		/// Reads the global and then the local table, handing each score to addScore marked with the
		/// table it came from. Returns false when there is no ready device.
		/// </summary>
		public bool LoadScores(AddScoreCallback addScore, AsynchLoadCallback finished)
		{
			if (!HasValidStorageDevice)
				return false;
			bool success = true;
			try
			{
				// Table 0 is GlobalScores.xml and table 1 is LocalScores.xml; each score is marked
				// with just one of IsGlobal or IsLocal, from the file it came from.
				for (int table = 0; table < 2; ++table)
				{
					readingLocalScores = table == 1;
					List<Highscore> scores = Read<List<Highscore>>(saveDevice, readingLocalScores ? localScoresFile : globalScoresFile);
					if (scores == null)
						continue;
					foreach (Highscore score in scores)
					{
						score.IsLocal = readingLocalScores;
						score.IsGlobal = !readingLocalScores;
						addScore(score);
					}
				}
			}
			catch (IOException)
			{
				success = false;
			}
			// finished runs before the method returns, and gets false if an IOException stopped
			// the reading; scores already handed to addScore stay. Returning true means a load was
			// attempted, not that it succeeded.
			finished(success);
			return true;
		}

		public bool SaveScores(List<Highscore> global, List<Highscore> local, AsynchSaveCallback finished)
		{
			if (!HasValidStorageDevice)
				return false;
			bool success = true;
			try
			{
				// An IOException in the first save skips the second one.
				saveDevice.Save(storageContainer, globalScoresFile, delegate(Stream stream) { new XmlSerializer(typeof(List<Highscore>)).Serialize(stream, global); });
				saveDevice.Save(storageContainer, localScoresFile, delegate(Stream stream) { new XmlSerializer(typeof(List<Highscore>)).Serialize(stream, local); });
			}
			catch (IOException)
			{
				success = false;
			}
			finished(success);
			return true;
		}

		/// <summary>
		/// Reads the global and then the local ghosts, handing each to addGhost with the score it
		/// was recorded for, marked with the table it came from.
		/// </summary>
		public bool LoadGhosts(AddGhostCallback addGhost)
		{
			if (!HasValidStorageDevice)
				return false;
			for (int table = 0; table < 2; ++table)
			{
				// The delegate reads this field when it runs, so the field must be set before each
				// Load.
				readingLocalGhosts = table == 1;
				saveDevice.Load(storageContainer, readingLocalGhosts ? localGhostsFile : globalGhostsFile, delegate(Stream stream)
				{
					BinaryReader reader = new BinaryReader(stream);
					// File layout: an Int32 count, then for each ghost the event name and gamer as
					// BinaryWriter strings, the Int64 score, an Int32 byte length and the bytes
					// themselves, in the order WriteGhosts uses.
					for (int count = reader.ReadInt32(); count > 0; --count)
					{
						Highscore score = new Highscore();
						score.EventName = reader.ReadString();
						score.Gamer = reader.ReadString();
						score.Score = reader.ReadInt64();
						score.IsLocal = readingLocalGhosts;
						score.IsGlobal = !readingLocalGhosts;
						// The ghost takes its Score from the header score just read.
						addGhost(score, new Ghost(reader.ReadBytes(reader.ReadInt32()), score.Score));
					}
				});
			}
			return true;
		}

		public bool SaveGhosts(Dictionary<Highscore, Ghost> global, Dictionary<Highscore, Ghost> local)
		{
			if (!HasValidStorageDevice)
				return false;
			saveDevice.Save(storageContainer, globalGhostsFile, delegate(Stream stream) { WriteGhosts(stream, global); });
			saveDevice.Save(storageContainer, localGhostsFile, delegate(Stream stream) { WriteGhosts(stream, local); });
			return true;
		}

		static void WriteGhosts(Stream stream, Dictionary<Highscore, Ghost> ghosts)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			// Example: one ghost of 3 bytes is written as the count 1, two strings, 8 score bytes,
			// the length 3 and then the 3 bytes.
			writer.Write(ghosts.Count);
			foreach (KeyValuePair<Highscore, Ghost> ghost in ghosts)
			{
				// Null names are written as empty strings, so they read back as empty rather than
				// null.
				writer.Write(ghost.Key.EventName ?? "");
				writer.Write(ghost.Key.Gamer ?? "");
				writer.Write(ghost.Key.Score);
				writer.Write(ghost.Value.CompressedGhost.Length);
				writer.Write(ghost.Value.CompressedGhost);
			}
			// Pushes the buffered bytes into the stream before the save callback returns.
			writer.Flush();
		}

		void LoadSettingsASAP()
		{
			loadSettingsASAP = true;
		}

		private void LoadPlayerSettingsASAP(PlayerIndex player)
		{
			loadPlayerSettingsASAP[(int)player] = true;
		}

		public void PromptForPlayerDevice(PlayerIndex player)
		{
			// The main player uses the shared device, so there is no separate device to prompt
			// for.
			if (player == mainPlayer)
				return;
			// A player's device is created on the first prompt and reused after that.
			if (playerSaveDevices[(int)player] == null)
				CreatePlayerDevice(player, true);
			playerSaveDevices[(int)player].PromptForDevice();
		}

		/// <summary>
		/// False for any player who has never been prompted.
		/// </summary>
		public bool HasValidPlayerStorageDevice(PlayerIndex player)
		{
			if (player == mainPlayer)
				return HasValidStorageDevice;
			else if (playerSaveDevices[(int)player] == null)
				return false;
			return playerSaveDevices[(int)player].IsReady;
		}

		void OnDeviceSelected(object sender, EventArgs e)
		{
			LoadSettingsASAP();
			deviceRejected = false;
		}

		GameComponentCollection components;
		SharedSaveDevice saveDevice;
		PlayerSaveDevice[] playerSaveDevices;
		PlayerIndex mainPlayer;
		bool readingLocalScores;
		bool readingLocalGhosts;
		bool loadSettingsASAP;
		SavedSettings settings;
		PlayerSavedSettings[] playerSettings;
		object playerCustomData;
		object customData;
		bool deviceRejected = false;
		bool[] loadPlayerSettingsASAP;
		bool[] playerDeviceRejected;
		public static readonly int[] storageCore;
		string storageContainer;
		static readonly string settingsFile = "Settings.xml";
		static readonly string awardsFile = "Awards.xml";
		static readonly string playerSettingsFile = "PlayerSettings.xml";
		static readonly string globalScoresFile = "GlobalScores.xml";
		static readonly string localScoresFile = "LocalScores.xml";
		static readonly string globalGhostsFile = "GlobalGhosts.dat";
		static readonly string localGhostsFile = "LocalGhosts.dat";
	}
}
