/*
 * Zoom camera state: a finished flag that other code can read, the start times of the forward and
 * up zoom, the current zoom factor and the distance to the target.
 */
#region Using Statements
using Microsoft.Xna.Framework;
#endregion

namespace Fentato.Engine
{
    public class ZoomCamera : BaseCamera
    {
    	private const float MAX_DIST_TO_TARGET = 9.2015e-41f;

    	bool finishedZoomFromTarget;
    	public bool FinishedZoomFromTarget
    	{
    		get { return finishedZoomFromTarget; }
    	}
		float zoomFromForwardStartTime;
		float zoomFromUpStartTime;
		
		float currentZoomFactor;
		float currentDistanceToTarget;

		public override void UnloadContent()
        {
        }
    }
}
