/*
 * Data for a Jitter avatar ragdoll: body and constraint counts, lookup tables between avatar bones
 * and physics bodies, and tuning values.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

using Jitter;
using Jitter.Dynamics;
using Jitter.LinearMath;
using Jitter.Collision.Shapes;
using Jitter.Dynamics.Constraints;

namespace Fentato.Engine
{
	public class AvatarRagdoll
	{
		const int bodyCount = 2;
		/// <summary>
		/// Derived from bodyCount, so 2 bodies give 1 constraint.
		/// </summary>
		const int constraintCount = bodyCount-1;
		
		/// <summary>
		/// The two tables map in opposite directions, bone index to body index and body index back
		/// to bone.
		/// </summary>
		int[] bonesToBodies;
		int[] bodiesToBones;

		/// <summary>
		/// These tuning values are static, so every ragdoll shares one value of each.
		/// </summary>
		static float lerpFactor = 0.5f;
		static float rootHipSoftness = 0.5f;
		static float friction = 0.5f;
		static float bounciness = 0;
		static float slowAngularVelocity = 0.1f;
	}
}
