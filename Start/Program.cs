/*
 * MainGame wires the engine's singletons together. The constructor sets up storage and the
 * highscore component. LoadContent reads the award definitions from Content/Awards.xml and makes
 * an AwardScreen their presenter. Each frame updates the managers before the popup, and draws the
 * popup before the game components draw.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Awardments;
using Fentato.Engine;

namespace Start
{
	/// <summary>
	/// Creates the engine's services and runs them each frame.
	/// </summary>
	public class MainGame : Game
	{
		GraphicsDeviceManager graphics;
		SpriteBatch spriteBatch;
		ScreenManager screenManager;
		AwardScreen awardScreen;

		public MainGame()
		{
			graphics = new GraphicsDeviceManager(this);
			Content.RootDirectory = "Content";

			StorageManager.CreateInstance(Components);
			// The chosen device is picked up later by StorageManager.Update, which runs every
			// frame.
			StorageManager.Instance.PromptForDevice();
			Components.Add(new GhostHighscoreComponent(this));
		}

		protected override void LoadContent()
		{
			spriteBatch = new SpriteBatch(GraphicsDevice);

			SoundManager.Instance.LoadContent(Content.RootDirectory);

			List<AwardDescriptor> awards;
			using (Stream stream = TitleContainer.OpenStream(Path.Combine(Content.RootDirectory, "Awards.xml")))
				awards = (List<AwardDescriptor>)new XmlSerializer(typeof(List<AwardDescriptor>)).Deserialize(stream);
			// Null is passed where a saved progress list would go.
			AwardsManager.Instance.Initialise(awards, null);
			AwardsManager.Instance.LoadAwardIcons(Content);
			// The screen needs the sprite batch, so it is built only after the batch above.
			awardScreen = new AwardScreen(Content, spriteBatch);
			AwardsManager.Instance.Presenter = awardScreen;

			screenManager = new ScreenManager();
			screenManager.Initialize();
		}

		protected override void Update(GameTime gameTime)
		{
			StorageManager.Instance.Update();
			SoundManager.Instance.Update();
			// Awards update before the popup does. When the popup's time runs out in
			// awardScreen.Update, the next waiting award is handed over in the following frame's
			// AwardsManager.Update.
			AwardsManager.Instance.Update();
			CameraManager2D.Instance.Update(gameTime);
			awardScreen.Update(gameTime);
			base.Update(gameTime);
		}

		protected override void Draw(GameTime gameTime)
		{
			GraphicsDevice.Clear(Color.CornflowerBlue);
			awardScreen.Draw(gameTime);
			base.Draw(gameTime);
		}
	}

	static class Program
	{
		static void Main()
		{
			using (MainGame game = new MainGame())
				game.Run();
		}
	}
}
