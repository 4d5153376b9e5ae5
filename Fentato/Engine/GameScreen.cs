/*
 * Abstract base for game screens. It holds whether a screen is a popup, takes focus or is exiting,
 * and how far it is through its transition. Only subclasses set these, and IsExiting can also be
 * set from the same assembly. The load, unload and draw hooks do nothing unless overridden.
 */
#region Using Statements
using Microsoft.Xna.Framework;
#endregion

namespace Fentato.Engine
{
	public abstract class GameScreen
	{
		bool isPopup;
		public bool IsPopup
		{
			get { return isPopup; }
			protected set { isPopup = value; }
		}

		bool takesFocus;
		public bool TakesFocus
		{
			get { return takesFocus; }
			protected set { takesFocus = value; }
		}

		float transitionPosition;
		public float TransitionPosition
		{
			get { return transitionPosition; }
			protected set { transitionPosition = value; }
		}

		bool isExiting;
		public bool IsExiting
		{
			get { return isExiting; }
			protected internal set { isExiting = value; }
		}

		bool otherScreenHasFocus;

		public virtual void LoadContent()
		{
		}

		public virtual void UnloadContent()
		{
		}

		public virtual void Draw(GameTime gameTime)
		{
		}
	}
}
