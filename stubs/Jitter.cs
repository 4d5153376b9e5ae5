// Stand-in for the Jitter 3D physics library, which no package registry serves (NuGet's Jitter2 is
// another API). Only the names the project uses are declared; the physics engine is not rebuilt.
namespace Jitter
{
}

namespace Jitter.Collision
{
	/// <summary>
	/// The collision system that CollisionManager holds.
	/// </summary>
	public class CollisionSystem
	{
	}
}

namespace Jitter.Collision.Shapes
{
}

namespace Jitter.Dynamics
{
}

namespace Jitter.Dynamics.Constraints
{
}

namespace Jitter.LinearMath
{
}
