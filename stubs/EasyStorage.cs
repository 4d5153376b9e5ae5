// Stand-in for EasyStorage, which no package registry serves. The console's storage device is not
// rebuilt: a folder on this machine, named by SaveDevice.RootFolder, stands for it, and choosing
// the device takes that folder at once, as there is no device selector screen here.
using System;
using System.IO;
using Microsoft.Xna.Framework;

namespace EasyStorage
{
	/// <summary>
	/// A storage device that holds named files in named containers.
	/// </summary>
	public abstract class SaveDevice : IGameComponent, IUpdateable
	{
		/// <summary>
		/// The folder that stands for the storage device.
		/// </summary>
		public static string RootFolder = Path.Combine(AppContext.BaseDirectory, "SaveData");

		string folder;

		/// <summary>
		/// Raised when the device is chosen.
		/// </summary>
		public event EventHandler DeviceSelected;

		/// <summary>
		/// Raised when no device could be chosen.
		/// </summary>
		public event EventHandler DeviceSelectorCanceled;

		public bool AllowGarbageCreation { get; set; }

		public bool IsReady
		{
			get { return folder != null; }
		}

		protected abstract string DeviceFolder { get; }

		/// <summary>
		/// Chooses the device's folder, or reports the choice declined when the folder can't be used.
		/// </summary>
		public void PromptForDevice()
		{
			try
			{
				Directory.CreateDirectory(DeviceFolder);
				folder = DeviceFolder;
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				folder = null;
				if (DeviceSelectorCanceled != null)
					DeviceSelectorCanceled(this, EventArgs.Empty);
				return;
			}
			if (DeviceSelected != null)
				DeviceSelected(this, EventArgs.Empty);
		}

		public void Save(string containerName, string fileName, Action<Stream> saveAction)
		{
			string container = Path.Combine(folder, containerName);
			Directory.CreateDirectory(container);
			using (FileStream stream = File.Create(Path.Combine(container, fileName)))
				saveAction(stream);
		}

		/// <summary>
		/// Returns false when the file does not exist.
		/// </summary>
		public bool Load(string containerName, string fileName, Action<Stream> loadAction)
		{
			string path = Path.Combine(folder, containerName, fileName);
			if (!File.Exists(path))
				return false;
			using (FileStream stream = File.OpenRead(path))
				loadAction(stream);
			return true;
		}

		public void Initialize()
		{
		}

		/// <summary>
		/// A device whose folder has gone, as a memory unit pulled out, is no longer ready.
		/// </summary>
		public void Update(GameTime gameTime)
		{
			if (folder != null && !Directory.Exists(folder))
				folder = null;
		}

		public bool Enabled
		{
			get { return true; }
		}

		public int UpdateOrder
		{
			get { return 0; }
		}

		public event EventHandler<EventArgs> EnabledChanged { add { } remove { } }
		public event EventHandler<EventArgs> UpdateOrderChanged { add { } remove { } }
	}

	/// <summary>
	/// The device shared by every player.
	/// </summary>
	public class SharedSaveDevice : SaveDevice
	{
		protected override string DeviceFolder
		{
			get { return RootFolder; }
		}
	}

	/// <summary>
	/// The device of one player's pad, in its own folder under the shared one.
	/// </summary>
	public class PlayerSaveDevice : SaveDevice
	{
		readonly PlayerIndex player;

		public PlayerSaveDevice(PlayerIndex player)
		{
			this.player = player;
		}

		protected override string DeviceFolder
		{
			get { return Path.Combine(RootFolder, player.ToString()); }
		}
	}
}
