using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace TiledLib
{
	/// <summary>
	/// Content type reader that loads a <see cref="Map"/> from compiled content.
	/// </summary>
	public sealed class MapReader : ContentTypeReader<Map>
	{
		/// <summary>
		/// Reads a map from the content stream.
		/// </summary>
		protected override Map Read( ContentReader input, Map existingInstance ) {
			// existingInstance is ignored, so every read builds a new map from the stream.
			return new Map( input );
		}
	}
}
