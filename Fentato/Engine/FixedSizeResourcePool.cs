/*
 * Pool of items of type T that passes its starting capacity to the ResourcePool base class and
 * adds nothing else.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using SynapseGaming.LightingSystem.Core;

using Jitter;
using Jitter.Collision.Shapes;
using Jitter.Dynamics;
using Jitter.Dynamics.Constraints;
using Jitter.LinearMath;

namespace Fentato.Engine
{
	public class FixedSizeResourcePool<T> : ResourcePool<T>
	{
		public FixedSizeResourcePool(int initialCapacity) : base(initialCapacity)
		{
		}
	}
}
