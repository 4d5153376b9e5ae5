/*
 * Singleton around a Jitter CollisionSystem that exposes the system and a flag saying whether
 * collision should update. Its constants give the longest ray, and the proportions and offsets for
 * cone-shaped tree colliders and their trunks.
 */
using Jitter;
using Jitter.Collision;
using Jitter.Collision.Shapes;
using Jitter.Dynamics;
using Jitter.Dynamics.Constraints;
using Jitter.LinearMath;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using SynapseGaming.LightingSystem.Core;

namespace Fentato.Engine
{
	public partial class CollisionManager
	{
		private static readonly CollisionManager instance = new CollisionManager();
		public static CollisionManager Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// Public const, so its value is compiled into each caller, and changing it means
		/// rebuilding them.
		/// </summary>
		public const float MAX_RAYLENGTH = 10000f;
		private const float VERY_SMALL_ANGLE = 0.001f;
		private const float CONE_TREE_COLLISION_YOFFSET = 0.588f;
		private const float CONE_TREE_COLLISION_HEIGHT_MULT = 0.847f;
		private const float CONE_TREE_COLLISION_RADIUS_MULT = 0.354f;
		
		private const float CONE_TREE_COLLISION_TRUNK_HEIGHT = 0.588f;
		private const float CONE_TREE_COLLISION_TRUNK_RADIUS = 0.087f;
		private const float CONE_TREE_COLLISION_TRUNK_VERTICAL_OFFSET = -0.5f;
			
		public CollisionSystem Collision
		{
			get { return collision; }
		}

		/// <summary>
		/// Not assigned where it is declared, so it is null until set.
		/// </summary>
		CollisionSystem collision;

		bool doCollisionUpdate;
		public bool DoCollisionUpdate
		{
			get { return doCollisionUpdate; }
		}

		int[] terrainTags;

		float lowestTerrainHeight;
	}
}
