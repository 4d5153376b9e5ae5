/*
 * Keeps a graph of waypoint nodes and answers nearest-node queries on it in three ways: a plain
 * scan of all nodes, a scan of all nodes followed by a line-of-sight test with the physics world's
 * ray cast, or a step from a known node to its closest neighbour. Node also turns its own facing,
 * and its neighbours', toward a target point. The line-of-sight search passes its category mask
 * and result to its callback through static fields. It needs Collision to be set first, because
 * the constructor leaves it null.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Common;

namespace TiledLib
{
    public class Node
    {
        public Vector2 position;
        public Vector2 direction;
        public List<Node> neighbours;

        /// <summary>
        /// Moves each direction toward the unit vector pointing at newPosition, by weight (0 keeps
        /// the old direction, 1 replaces it). Targets closer than 0.01 units (0.0001 squared) are
        /// skipped so there is no division by a near-zero length.
        /// </summary>
        public void UpdateDirectionsToward(Vector2 newPosition, float weight)
        {
            Vector2 oldDirection = direction;
            Vector2 newDirection = newPosition - position;
            float length = newDirection.LengthSquared();
            if (length > 0.0001f)
            {
                newDirection /= (float)Math.Sqrt(length);
                direction = Vector2.Lerp(direction, newDirection, weight);
            }

            for (int i = 0; i < neighbours.Count; ++i)
            {
                newDirection = newPosition - neighbours[i].position;
                length = newDirection.LengthSquared();
                if (length > 0.0001f)
                {
                    newDirection /= (float)Math.Sqrt(length);
                    neighbours[i].direction = Vector2.Lerp(neighbours[i].direction, newDirection, weight);
                }
            }

            // Only this node's direction is renormalised; neighbour directions stay as lerped. If
            // the blend cancels to zero, for example (1,0) blended halfway toward (-1,0), a weight
            // above 0.5 snaps to the target direction and anything else restores the previous
            // direction.
            if (direction.LengthSquared() > 0)
                direction.Normalize();
            else if (weight > 0.5f)
                direction = Vector2.Normalize(newPosition - position);
            else
                direction = oldDirection;
        }

        public bool IsNeighbour(Node query)
        {
            for (int i = 0; i < neighbours.Count; ++i)
                if (neighbours[i] == query)
                    return true;

            return false;
        }
    }

    public class AINetwork
    {
        protected const int MAX_NEIGHBOURS = 8;

        protected static int rayCastForNodeCollidesWith = 0;
        protected static float rayCastFraction = 1.0f;
        protected static Vector2 rayCastNormal = Vector2.Zero;
        protected static RayCastCallback rayCastCallback_ForNode = new RayCastCallback(RayCastCallback_ForNode);

        protected Node[] network;
        protected int networkIndex;
        private World collision;

        public AINetwork() { }

        public AINetwork(Node[] network, int networkIndex)
        {
            this.network = network;
            this.networkIndex = networkIndex;
            this.collision = null;
        }

        private struct NearestNodeSearch
        {
            public Node node;
            public float closestDistSqrd;
        }
        /// <summary>
        /// Candidate buffer, sorted by descending distance: index 0 holds the farthest kept node
        /// and the last index the nearest.
        /// </summary>
        private NearestNodeSearch[] closestNodes = new NearestNodeSearch[MAX_NEIGHBOURS];

        public Node[] Network { get { return network; } }
        public int NetworkIndex { get { return networkIndex; } }
        public World Collision { get { return collision; } set { collision = value; } }

        public Node GetNodeNearest(Vector2 position, int collidesWith)
        {
            for (int i = 0; i < MAX_NEIGHBOURS; ++i)
            {
                closestNodes[i].closestDistSqrd = float.MaxValue;
                closestNodes[i].node = null;
            }

            int maxUsed = 0;
            for (int i = 0; i < network.Length; ++i)
            {
                Node query = network[i];
                float distSqrd = (position - query.position).LengthSquared();
                // A closer node replaces the farthest slot and is bubbled rightward in one pass,
                // since the rest is already sorted. Example: d=5 ends at index 7. Then d=3 enters
                // slot 0, climbs to index 7 and pushes 5 to index 6.
                if (distSqrd < closestNodes[0].closestDistSqrd)
                {
                    closestNodes[0].node = query;
                    closestNodes[0].closestDistSqrd = distSqrd;

                    for (int j = 1; j < MAX_NEIGHBOURS; ++j)
                    {
                        if (closestNodes[j].closestDistSqrd > closestNodes[j-1].closestDistSqrd)
                        {
                            NearestNodeSearch tempNode = closestNodes[j];
                            closestNodes[j] = closestNodes[j-1];
                            closestNodes[j-1] = tempNode;
                        }
                    }

                    ++maxUsed;
                }
            }

            // maxUsed counts insertions, so after the cap it is the number of filled slots, which
            // sit at the high end of the buffer.
            maxUsed = Math.Min(maxUsed, MAX_NEIGHBOURS);
            rayCastForNodeCollidesWith = collidesWith;
            for (int i = MAX_NEIGHBOURS - 1; i >= MAX_NEIGHBOURS - maxUsed; --i)    // Nearest first
            {
                // A node exactly at the query point is skipped, because a zero-length ray cannot
                // be cast.
                if (position != closestNodes[i].node.position)
                {
                    // Perform ray-cast from position to node
                    rayCastFraction = 1.0f;
                    collision.RayCast(rayCastCallback_ForNode, position, closestNodes[i].node.position);
                    // The fraction stays 1 only if no fixture in the mask was hit, meaning the
                    // node is visible.
                    if (rayCastFraction >= 1.0f)
                        return closestNodes[i].node;
                }
            }

            // Null when the network is empty or every candidate is blocked.
            return null;
        }

        /// <summary>
        /// Following Farseer's ray-cast convention, returning 0 ends the cast and returning -1
        /// ignores this fixture and continues. A fixture blocks if its categories share any bit
        /// with the mask.
        /// </summary>
        protected static float RayCastCallback_ForNode(Fixture fixture, Vector2 point, Vector2 normal, float fraction)
        {
            if (((int)fixture.CollisionCategories & rayCastForNodeCollidesWith) != 0)
            {
                rayCastFraction = 0.0f;     // Stop (failed)
                return 0.0f;
            }

            rayCastFraction = 1.0f;         // Continue (none found)
            return -1.0f;
        }

        /// <summary>
        /// Linear scan with no line-of-sight test; the first node wins ties, and the result is null
        /// for an empty network.
        /// </summary>
        public Node GetNodeNearestIgnoringCollision(Vector2 position)
        {
            Node closestNode = null;
            float closestDistSqrd = float.MaxValue;

            for (int i = 0; i < network.Length; ++i)
            {
                Node query = network[i];
                float distSqrd = (position - query.position).LengthSquared();
                if (distSqrd < closestDistSqrd)
                {
                    closestNode = query;
                    closestDistSqrd = distSqrd;
                }
            }

            return closestNode;
        }

        public Node GetNodeNearest(Vector2 position, Node currentNearestNode)
        {
            float dummy;
            return GetNodeNearest(position, currentNearestNode, out dummy);
        }

        /// <summary>
        /// Local step: only the current node and its direct neighbours are compared, so ties keep
        /// the current node. A null currentNearestNode throws NullReferenceException.
        /// </summary>
        public virtual Node GetNodeNearest(Vector2 position, Node currentNearestNode, out float closestDistSqrd)
        {
            Node closestNode = currentNearestNode;
            closestDistSqrd = Vector2.DistanceSquared(position, currentNearestNode.position);

            for (int i = 0; i < currentNearestNode.neighbours.Count; ++i)
            {
                Node query = currentNearestNode.neighbours[i];
                float distSqrd = Vector2.DistanceSquared(position, query.position);
                if (distSqrd < closestDistSqrd)
                {
                    closestNode = query;
                    closestDistSqrd = distSqrd;
                }
            }

            return closestNode;
        }
    }
}
