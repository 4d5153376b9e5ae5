using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fentato.Engine
{
    /*
        Camera2D is a class that manages the position and transformations of a 2D camera
        in our game world
    */
    public class Camera2D
    {
        /// <summary>
        /// Width of the view, stored as given.
        /// </summary>
        public float ViewWidth
        {
            get { return viewWidth; }
            set { viewWidth = value; }
        }

        /// <summary>
        /// The ratio is stored as given and is not derived from ViewWidth.
        /// </summary>
        public float AspectRatio
        {
            get { return aspectRatio; }
            set { aspectRatio = value; }
        }
        
		float viewWidth;
        float aspectRatio;
        float viewportScale;

        public void Update(GameTime gameTime)
        {
        }
        
        public void Reset()
        {
        }
    }
}
