/*
 * Camera state for following a moving target. It holds the chased position with its forward, up
 * and right axes, and the desired look and position offsets. It also keeps spring constants, a
 * roll factor and settings for inverting the view. Each chase value has only a getter, so only
 * code inside the class changes it.
 */
#region Using Statements
using Microsoft.Xna.Framework;
#endregion

namespace Fentato.Engine
{
    /// <summary>
    /// A camera that chases a given position and orientation.
    /// </summary>
    public class ChaseCamera : BaseCamera
    {
        /// <summary>
        /// Readonly instance values, fixed once the camera is constructed.
        /// </summary>
        readonly float STIFFNESS = 4000.0f;
        readonly float DAMPING = 50.0f;
        readonly float MASS = 400.0f;
        /// <summary>
        /// Static and not readonly: one value is shared by every chase camera and can be changed at
        /// run time.
        /// </summary>
        static float MAX_DELTA_COLLISION_SPEED = 0.5f;
        // how much do we exaggerate the roll effect
        // the character's roll factor
        float rollFactor = 0.0f;
        /// <summary>
        /// The only setting here with a public setter.
        /// </summary>
        public float RollFactor
        {
        	get { return rollFactor; }
        	set { rollFactor = value; }
        }
       
        float collisionDamping = 0.0f;
        // offset a frame for invert to counter ghost-shadow issues  
        bool invert;
        bool invertThisFrame;
        float ray_offset_for_invert;
        float ray_length_for_invert;
        float offset_length;
        
        
        Vector3 chasePosition;
        public Vector3 ChasePosition
        {
            get
            {
                return chasePosition;
            }
        }

        Vector3 chaseForward;
        public Vector3 ChaseForward
        {
            get
            {
                return chaseForward;
            }
        }

        Vector3 chaseUp;
        public Vector3 ChaseUp
        {
            get
            {
                return chaseUp;
            }
        }

        Vector3 chaseRight;
        public Vector3 ChaseRight
        {
            get
            {
                return chaseRight;
            }
        }

        Vector3 desiredLookOffset;
        public Vector3 DesiredLookOffset
        {
            get
            {
                return desiredLookOffset;
            }
        }

        Vector3 desiredPositionOffset;
        public Vector3 DesiredPositionOffset
        {
            get
            {
                return desiredPositionOffset;
            }
        }
    }
}
