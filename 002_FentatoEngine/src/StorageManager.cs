using System;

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

		/// <summary>
		/// Passes through to the save device; without a device it reads false and a set is ignored.
		/// </summary>
		public bool AllowGarbageCreation
		{
			get { return saveDevice != null ? saveDevice.AllowGarbageCreation : false; }
			set	{ if (saveDevice != null) saveDevice.AllowGarbageCreation = value; }
		}

		/// <summary>
		/// The main player's rejection state is kept in a separate field; the per-player array
		/// serves only the other pads.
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

		void LoadSettingsASAP()
		{
			loadSettingsASAP = true;
		}

		private void LoadPlayerSettingsASAP(PlayerIndex player)
		{
			loadPlayerSettingsASAP[(int)player] = true;
		}

		/// <summary>
		/// The main player is skipped here, and another pad's device is created on first use before
		/// the prompt is shown.
		/// </summary>
		public void PromptForPlayerDevice(PlayerIndex player)
		{
			if (player == mainPlayer)
				return;
			if (playerSaveDevices[(int)player] == null)
				CreatePlayerDevice(player, true);
			((SaveDevice)playerSaveDevices[(int)player]).PromptForDevice();
		}

		/// <summary>
		/// The main player uses the shared device; another pad with no device yet reports false.
		/// </summary>
		public bool HasValidPlayerStorageDevice(PlayerIndex player)
		{
			if (player == mainPlayer)
				return HasValidStorageDevice;
			else if (playerSaveDevices[(int)player] == null)
				return false;
			return ((SaveDevice)playerSaveDevices[(int)player]).IsReady;
		}

		/// <summary>
		/// A newly selected device queues a settings reload and clears the rejected state.
		/// </summary>
		void OnDeviceSelected(object sender, EventArgs e)
		{
			LoadSettingsASAP();
			deviceRejected = false;
		}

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
		static readonly string settingsFile;
		static readonly string awardsFile;
		static readonly string playerSettingsFile;
		static readonly string globalScoresFile;
		static readonly string localScoresFile;
		static readonly string globalGhostsFile;
		static readonly string localGhostsFile;
	}
}
