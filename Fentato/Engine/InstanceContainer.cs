/*
 * Disposable holder of the counts for an instanced draw: primitives, vertex range, vertex stride
 * and instance count. All start at zero and can be read only through getters.
 */
using System;

using Jitter;
using Jitter.Collision;
using Jitter.Collision.Shapes;
using Jitter.Dynamics;
using Jitter.Dynamics.Constraints;
using Jitter.LinearMath;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;

namespace Fentato.Engine
{
	public class InstanceContainer : IDisposable
	{
		#region Instance Members.
		/// <summary>
		/// Changed only inside the class; outside code reads it through PrimitiveCount.
		/// </summary>
		private int _PrimitiveCount = 0;
		public int PrimitiveCount
		{
			get { return _PrimitiveCount; }
		}

		private int _VertexRange = 0;
		public int VertexRange
		{
			get { return _VertexRange; }
		}

		private int _VertexStride = 0;
		public int VertexStride
		{
			get { return _VertexStride; }
		}

		private int instanceCount = 0;
		public int InstanceCount
		{
			get { return instanceCount; }
		}

		/// <summary>
		/// Another name for VertexRange that returns the same value.
		/// </summary>
		public int VertexCount
		{ get { return VertexRange;} }

		#endregion

		/// <summary>
		/// Holds no unmanaged resources of its own.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
