/*
 * Exercises AINetwork's node searches and Node's direction blending on small hand-built graphs.
 * Every node starts with an empty neighbour list, and a world holding one thin wall decides which
 * rays the collision-aware search may use.
 */
using System.Collections.Generic;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using TiledLib;
using Xunit;

namespace Tests
{
	public class AINetworkTests
	{
		static Node At(float x, float y)
		{
			return new Node { position = new Vector2(x, y), neighbours = new List<Node>() };
		}

		static AINetwork Network(World world, params Node[] nodes)
		{
			return new AINetwork(nodes, 0) { Collision = world };
		}

		/// <summary>
		/// A wall along x = 1 from y = -10 to 10.
		/// </summary>
		static World Walled(Category category)
		{
			World world = new World();
			// The box spans x 0.9 to 1.1, so a ray from the origin to x = 2 crosses it while a ray
			// to x = -3 does not.
			world.AddFixture(new Vertices { new Vector2(0.9f, -10), new Vector2(1.1f, -10), new Vector2(1.1f, 10), new Vector2(0.9f, 10) }, category);
			return world;
		}

		[Fact]
		public void NearestNodeIsTheNearestTheRayReaches()
		{
			Node behindWall = At(2, 0);
			Node open = At(-3, 0);
			AINetwork network = Network(Walled(Category.Cat1), At(0, 0), behindWall, open);

			// With the wall in Cat1, the ray to (2, 0) is blocked and (-3, 0) wins. With Cat2 or a
			// mask of 0 the wall does not block, so the nearer (2, 0) wins. The node at the origin
			// is not returned in any of these cases.
			Assert.Same(open, network.GetNodeNearest(Vector2.Zero, (int)Category.Cat1));
			Assert.Same(behindWall, network.GetNodeNearest(Vector2.Zero, (int)Category.Cat2));
			Assert.Same(behindWall, network.GetNodeNearest(Vector2.Zero, 0));
			Assert.Null(Network(new World()).GetNodeNearest(Vector2.Zero, 1));

			List<Node> nodes = new List<Node> { open };
			for (int i = 0; i < 8; ++i)
				nodes.Add(At(2, i * 0.25f));
			// All eight blocked nodes are nearer than open: the farthest, at (2, 1.75), is about
			// 2.66 away against 3. The search is expected to return null instead of reaching open.
			Assert.Null(Network(Walled(Category.Cat1), nodes.ToArray()).GetNodeNearest(Vector2.Zero, (int)Category.Cat1));
		}

		[Fact]
		public void NearestIgnoringCollisionAndNeighbourWalk()
		{
			Node a = At(0, 0);
			Node b = At(5, 0);
			Node c = At(10, 0);
			Node twin = At(10, 0);
			a.neighbours.Add(b);
			b.neighbours.AddRange(new[] { a, c, twin });
			AINetwork network = Network(Walled(Category.Cat1), a, b, c, twin);

			// c and twin tie at distance 2, and the one earlier in the node list is expected.
			Assert.Same(c, network.GetNodeNearestIgnoringCollision(new Vector2(12, 0)));
			Assert.Null(Network(null).GetNodeNearestIgnoringCollision(Vector2.Zero));

			float distSqrd;
			// From a, only a and its neighbour b are weighed. b is (9 - 5) squared = 16 away
			// against 81 for a, and c, two steps off, is not reached.
			Assert.Same(b, network.GetNodeNearest(new Vector2(9, 0), a, out distSqrd));
			Assert.Equal(16, distSqrd);
			// From b, c ties with twin at distance 1 and comes first in b's neighbour list.
			Assert.Same(c, network.GetNodeNearest(new Vector2(9, 0), b));
			Assert.Same(b, network.GetNodeNearest(new Vector2(5, 0), b));
			Assert.True(b.IsNeighbour(c));
			// Neighbour links run one way: b lists c, but c lists nothing.
			Assert.False(c.IsNeighbour(b));
		}

		[Fact]
		public void DirectionsBlendTowardTheTarget()
		{
			Node node = At(0, 0);
			Node neighbour = At(0, 2);
			node.neighbours.Add(neighbour);
			node.direction = neighbour.direction = new Vector2(1, 0);

			node.UpdateDirectionsToward(new Vector2(0, 1), 0);
			Assert.Equal(new Vector2(1, 0), node.direction);
			// A weight of 1 takes the target outright. The neighbour at (0, 2) is turned to face
			// back toward the node, giving (0, -1).
			node.UpdateDirectionsToward(new Vector2(0, 1), 1);
			Assert.Equal(new Vector2(0, 1), node.direction);
			Assert.Equal(new Vector2(0, -1), neighbour.direction);

			node.direction = new Vector2(0, -1);
			// Half of (0, -1) plus half of (0, 1) is zero, and the old direction is expected to
			// stay.
			node.UpdateDirectionsToward(new Vector2(0, 1), 0.5f);
			Assert.Equal(new Vector2(0, -1), node.direction);
			node.direction = new Vector2(0, -3);
			// The expected (0, 1) follows if (0, -3) is first normalised to (0, -1): the 0.75
			// blend then gives (0, 0.5), which normalises to (0, 1). Blending (0, -3) as it stands
			// would give zero.
			node.UpdateDirectionsToward(new Vector2(0, 1), 0.75f);
			Assert.Equal(new Vector2(0, 1), node.direction);
		}
	}
}
