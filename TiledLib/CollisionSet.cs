/*
 * Pairs a physics collision category with the convex polygons that carry it.
 */
using System.Collections.Generic;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;

namespace TiledLib
{
    public class CollisionSet
    {
        public Category collisionCategory;
        public List<Vertices> convexHulls;
    }
}
