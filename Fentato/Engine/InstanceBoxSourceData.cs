/*
 * Exposes the box geometry's vertex and index arrays through the Vertices and Indices overrides.
 * The getters return the arrays themselves, so callers share them and can change their contents.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;

namespace Fentato.Engine
{
    public partial class InstanceBoxSourceData : IInstanceSourceData
    {
        private VertexPositionNormalTextureBump[] _Vertices;
        /// <summary>
        /// Holds 16-bit indices, unlike the int array shared by all boxes.
        /// </summary>
        private short[] _Indices;
        /// <summary>
        /// Shared by all box instances.
        /// </summary>
        private static int[] _BoxIndices;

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
