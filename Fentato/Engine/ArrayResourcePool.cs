/*
 * Generic class that holds a single array length field and has no methods.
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
	public class ArrayResourcePool<T>
	{
		int arrayLength;
	}
}
