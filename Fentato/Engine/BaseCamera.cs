/*
 * Holds the state every camera shares: where it is, how fast it moves, the point it aims at, its
 * up vector, the projection values, and a collision flag and scale. The properties and Get methods
 * only read, so outside code cannot move a camera through this class. The fields are protected,
 * except fov, which is private.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace Fentato.Engine
{
    public abstract partial class BaseCamera
    {
    	/// <summary>
    	/// Projection values used by every derived camera.
    	/// </summary>
    	float fov;
    	protected float aspectRatio;
    	protected float nearPlaneDistance;
    	protected float farPlaneDistance;

        /// <summary>
        /// Vector3 is a value type, so each getter hands out a copy, and changing that copy leaves
        /// the camera where it is.
        /// </summary>
        protected Vector3 position;
        protected Vector3 velocity;
        protected Vector3 target;
        protected Vector3 up;
    	
        public Vector3 Position
        {
            get                    { return position;    }
        }

        public Vector3 Velocity
        {
            get { return velocity; }
        }

        public Vector3 Target
        {
            get                    { return target;    }
        }

        public Vector3 Up
        {
            get                    { return up;    }
        }

        public float FOV
        {
            get { return fov; }
        }

        public float AspectRatio
        {
        	get { return aspectRatio; }
        }

        public float NearPlaneDistance
        {
            get { return nearPlaneDistance; }
        }

        public float FarPlaneDistance
        {
            get { return farPlaneDistance; }
        }

        /// <summary>
        /// Same value as the Position property, in method form.
        /// </summary>
        public Vector3 GetPosition()
        {
        	return position;
        }
        
        public Vector3 GetVelocity()
        {
        	return velocity;
        }
        
		/// <summary>
		/// Collision state shared with the derived cameras, with the scale starting at 1.
		/// </summary>
		protected bool collided = false;
       
        protected float collisionScale = 1.0f;

        /// <summary>
        /// Does nothing here, so an override need not call it.
        /// </summary>
        public virtual void UnloadContent()
        {
        }
    }
}
