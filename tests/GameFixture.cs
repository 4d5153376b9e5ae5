using System;
using System.IO;
using System.Reflection;
using EasyStorage;
using Start;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// One game for the whole run, started as the program starts it, with its storage in a
	/// temporary folder. MonoGame wants every graphics call on one thread.
	/// </summary>
	public class GameFixture : IDisposable
	{
		public readonly string StorageFolder = Path.Combine(Path.GetTempPath(), "gametests-" + Guid.NewGuid());
		public readonly MainGame Game;

		public GameFixture()
		{
			SaveDevice.RootFolder = StorageFolder;
			Game = new MainGame();
			Game.RunOneFrame();
		}

		public void Dispose()
		{
			Game.Dispose();
			if (Directory.Exists(StorageFolder))
				Directory.Delete(StorageFolder, true);
		}

		public static void SetField(object target, string name, object value)
		{
			Type type = target as Type ?? target.GetType();
			type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).SetValue(target is Type ? null : target, value);
		}
	}

	[CollectionDefinition("Game")]
	public class GameCollection : ICollectionFixture<GameFixture>
	{
	}
}
