/*
 * Concrete instance source data whose vertex and index getters return its stored arrays.
 */
using SynapseGaming.LightingSystem.Core;

using DPSF.DPSFComponentsXbox360;

namespace Fentato.Engine
{
	public partial class InstanceModelSourceData : IInstanceSourceData
	{
		private VertexPositionNormalTextureBump[] _Vertices;
		private short[] _Indices;

		/// <summary>
		/// Returns the array itself, so callers share it rather than getting a copy.
		/// </summary>
		public override VertexPositionNormalTextureBump[] Vertices
		{ 
			get { return _Vertices; } 
		}

		public override short[] Indices
		{ 
			get { return _Indices; } 
		}
	}
}
