// Stand-in for the Farseer 2D physics library, which no package registry serves. It keeps a small
// working world of convex polygon fixtures that rays are cast against; bodies, forces and stepping
// are not rebuilt.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Common
{
	/// <summary>
	/// The corners of a convex polygon, in order.
	/// </summary>
	public class Vertices : List<Vector2>
	{
	}
}

namespace FarseerPhysics.Dynamics
{
	using FarseerPhysics.Common;

	/// <summary>
	/// Collision categories, one bit a category.
	/// </summary>
	[Flags]
	public enum Category
	{
		None = 0,
		All = int.MaxValue,
		Cat1 = 1, Cat2 = 2, Cat3 = 4, Cat4 = 8, Cat5 = 16, Cat6 = 32, Cat7 = 64, Cat8 = 128
	}

	/// <summary>
	/// Called for each fixture a ray crosses. Return -1 to ignore the fixture and go on, 0 to end
	/// the cast, a fraction to clip the ray there, or 1 to go on unclipped.
	/// </summary>
	public delegate float RayCastCallback(Fixture fixture, Vector2 point, Vector2 normal, float fraction);

	/// <summary>
	/// A convex polygon in the world.
	/// </summary>
	public class Fixture
	{
		public Vertices Vertices { get; private set; }
		public Category CollisionCategories { get; set; }

		internal Fixture(Vertices vertices, Category categories)
		{
			Vertices = vertices;
			CollisionCategories = categories;
		}

		/// <summary>
		/// The first point where the segment from point1 toward point2, up to maxFraction of its
		/// length, crosses an edge of the polygon.
		/// </summary>
		internal bool RayCast(Vector2 point1, Vector2 point2, float maxFraction, out Vector2 point, out Vector2 normal, out float fraction)
		{
			Vector2 d = point2 - point1;
			point = normal = Vector2.Zero;
			fraction = float.MaxValue;
			for (int i = 0; i < Vertices.Count; ++i)
			{
				Vector2 a = Vertices[i];
				Vector2 e = Vertices[(i + 1) % Vertices.Count] - a;
				float denominator = Cross(d, e);
				if (denominator == 0.0f)
					continue;
				float t = Cross(a - point1, e) / denominator;
				float u = Cross(a - point1, d) / denominator;
				if (t >= 0.0f && t <= maxFraction && u >= 0.0f && u <= 1.0f && t < fraction)
				{
					fraction = t;
					point = point1 + t * d;
					normal = Vector2.Normalize(new Vector2(e.Y, -e.X));
					if (Vector2.Dot(normal, d) > 0.0f)
						normal = -normal;
				}
			}
			return fraction <= maxFraction;
		}

		static float Cross(Vector2 a, Vector2 b)
		{
			return a.X * b.Y - a.Y * b.X;
		}
	}

	/// <summary>
	/// Holds the fixtures that rays are cast against.
	/// </summary>
	public class World
	{
		readonly List<Fixture> fixtures = new List<Fixture>();

		public Fixture AddFixture(Vertices vertices, Category categories)
		{
			Fixture fixture = new Fixture(vertices, categories);
			fixtures.Add(fixture);
			return fixture;
		}

		public void RayCast(RayCastCallback callback, Vector2 point1, Vector2 point2)
		{
			float maxFraction = 1.0f;
			foreach (Fixture fixture in fixtures)
			{
				Vector2 point, normal;
				float fraction;
				if (!fixture.RayCast(point1, point2, maxFraction, out point, out normal, out fraction))
					continue;

				float result = callback(fixture, point, normal, fraction);
				if (result == 0.0f)
					return;
				if (result > 0.0f && result < maxFraction)
					maxFraction = result;
			}
		}
	}
}
