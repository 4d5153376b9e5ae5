/*
 * State for a free-moving debug camera: move, rotate and field-of-view scales, the enable, lock
 * and pause flags, object tracking with a focus distance, and a fixed avatar emotion choice.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace Fentato.Engine
{
    public class DebugCamera : BaseCamera
    {
    	float moveScale;
    	float fastMoveTriggerFactor;
    	
    	float rotateScale;
 
    	float fovAdjust;
        
        bool enabled;

        bool isLocked;
		bool isPaused;

		public bool IsPaused
		{
			get { return isPaused; }
		}
        
        bool trackObject;
        
        bool focusOnObject;
        float focusOnObjectDistance;
        
        bool fixedAvatarEmotion;
        int currentAvatarEmotion;

        public override void UnloadContent()
        {
        }
        
    }
}
