/*
 * Abstract source of mesh data for instancing: subclasses supply a vertex array and a 16-bit index
 * array.
 */
using SynapseGaming.LightingSystem.Core;

namespace Fentato.Engine
{
	public abstract class IInstanceSourceData
	{
		public abstract VertexPositionNormalTextureBump[] Vertices
		{
			get;
		}

		public abstract short[] Indices
		{
			get;
		}

		protected IInstanceSourceData()
		{
		}
	}
}
