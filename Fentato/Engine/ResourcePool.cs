/*
 * Wraps a stack of pooled items that derived pools can reach. Both constructors create the stack.
 * The second sizes it to initialCapacity, so that many pushes need not grow it.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

using SynapseGaming.LightingSystem.Core;

using Jitter;
using Jitter.Collision.Shapes;
using Jitter.Dynamics;
using Jitter.Dynamics.Constraints;
using Jitter.LinearMath;

namespace Fentato.Engine
{
	public partial class ResourcePool<T>
	{
		public ResourcePool()
		{
			stack = new Stack<T>();
		}

		public ResourcePool(int initialCapacity)
		{
			stack = new Stack<T>(initialCapacity);
		}

		protected Stack<T> stack;
	}
}
