/*
 * Stores an orbiting camera's state on top of the shared camera fields: two timers, a velocity
 * blend value, and the vectors that set the orbit and where the camera looks. Outside code can
 * read every orbit vector but can set none of them. OrbitTime is the only value with a setter.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace Fentato.Engine
{
	public partial class OrbitCamera : BaseCamera
	{
		private const float SEARCH_CLEAR_SPACE_TIME_STEP = 0.0f;
		
		float orbitTime;
		/// <summary>
		/// Has no property, so only code in this class reads or changes it.
		/// </summary>
		float revolutionTimer;

		private const float LERP_COLLISION_VELOCITY = 1.51e-43f;
		/// <summary>
		/// Private with no accessor, like revolutionTimer.
		/// </summary>
		float currentVelocityLerp;

		Vector3 orbitAxis;
		Vector3 orbitOrigin;
		Vector3 orbitOriginVariance;
		Vector3 orbitOriginVarianceTime;
		Vector3 orbitRadius;
		Vector3 orbitRadiusVariance;
		Vector3 orbitRadiusVarianceTime;
		Vector3 lookOffset;
		Vector3 lookOffsetVariance;
		Vector3 lookOffsetVarianceTime;
	
		/// <summary>
		/// Orbit timing, which can be changed from outside the class.
		/// </summary>
		public float OrbitTime
		{
			get { return orbitTime; }
			// No range check: any value, including zero or a negative one, is stored as given.
			set { orbitTime = value; }
		}

		/// <summary>
		/// The orbit shape values below are each paired with a variance and a variance time.
		/// </summary>
		public Vector3 OrbitAxis
		{
			// Vector3 is a value type, so this and the other getters return copies. Changing one
			// leaves the orbit as it is.
			get { return orbitAxis; }
		}

		public Vector3 OrbitOrigin
		{
			get { return orbitOrigin; }
		}

		public Vector3 OrbitOriginVariance
		{
			get { return orbitOriginVariance; }
		}

		public Vector3 OrbitOriginVarianceTime
		{
			get { return orbitOriginVarianceTime; }
		}

		public Vector3 OrbitRadius
		{
			get { return orbitRadius; }
		}

		public Vector3 OrbitRadiusVariance
		{
			get { return orbitRadiusVariance; }
		}

		public Vector3 OrbitRadiusVarianceTime
		{
			get { return orbitRadiusVarianceTime; }
		}

		public Vector3 LookOffset
		{
			get { return lookOffset; }
		}

		public Vector3 LookOffsetVariance
		{
			get { return lookOffsetVariance; }
		}

		public Vector3 LookOffsetVarianceTime
		{
			get { return lookOffsetVarianceTime; }
		}
	}
}
