using System.Collections.Generic;

namespace TiledLib
{
	/// <summary>
	/// The named data attached to a map, layer, tile or object.
	/// </summary>
	public class PropertyCollection : Dictionary<string, string>
	{
	}
}
