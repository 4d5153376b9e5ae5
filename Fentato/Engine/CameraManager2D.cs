/*
 * Singleton that holds the current 2D camera and passes each frame's game time to it; with no
 * camera set, Update does nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fentato.Engine
{
	public sealed class CameraManager2D
	{
		private static readonly CameraManager2D instance = new CameraManager2D();

		Camera2D currentCamera = null;
		public Camera2D CurrentCamera
		{
			get { return currentCamera; }
			set { currentCamera = value; }
		}

		public static CameraManager2D Instance
		{
			get { return instance;  }
		}

		private CameraManager2D()
		{
			
		}
		
		
		public void Update(GameTime gameTime)
		{			
			if (CurrentCamera != null)
			{
				CurrentCamera.Update(gameTime);
			}
		}		
	}
}
