/*
 * Keeps one completed award at a time. ShowAwardCompleted loads the award's image and starts a
 * countdown of ShowSeconds. Update runs the countdown down and then lets go of both the image and
 * the award. Draw centres the image while both are still present, and IsShowingAwardCompleted
 * reports whether the slot is taken.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

using Awardments;
using Fentato.Engine;

namespace Start
{
	/// <summary>
	/// The popup that shows a completed award's image for a few seconds.
	/// </summary>
	public class AwardScreen : GameScreen, AwardPresenter
	{
		public const float ShowSeconds = 3.0f;

		ContentManager content;
		SpriteBatch spriteBatch;
		Award award;
		float secondsLeft;

		public AwardScreen(ContentManager content, SpriteBatch spriteBatch)
		{
			this.content = content;
			this.spriteBatch = spriteBatch;
			IsPopup = true;
		}

		public void ShowAwardCompleted(Award award)
		{
			this.award = award;
			award.LoadImage(content);
			// The countdown is reset here, so an award handed over before the previous one expires
			// still gets the full three seconds.
			secondsLeft = ShowSeconds;
		}

		public bool IsShowingAwardCompleted()
		{
			return award != null;
		}

		/// <summary>
		/// Counts down the showing time, then lets the image go.
		/// </summary>
		public void Update(GameTime gameTime)
		{
			if (award == null)
				return;
			secondsLeft -= (float)gameTime.ElapsedGameTime.TotalSeconds;
			if (secondsLeft <= 0.0f)
			{
				// Clearing the image as well as the award means both of Draw's null checks skip
				// drawing from this point on.
				award.Image = null;
				award = null;
			}
		}

		public override void Draw(GameTime gameTime)
		{
			if (award == null || award.Image == null)
				return;
			Viewport viewport = spriteBatch.GraphicsDevice.Viewport;
			spriteBatch.Begin();
			// Integer division centres the image: a 32 by 32 image in an 800 by 480 viewport is
			// drawn at (384, 224).
			spriteBatch.Draw(award.Image, new Vector2((viewport.Width - award.Image.Width) / 2, (viewport.Height - award.Image.Height) / 2), Color.White);
			spriteBatch.End();
		}
	}
}
