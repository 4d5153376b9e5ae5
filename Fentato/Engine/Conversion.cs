/*
 * Sealed class with no members and only the default constructor.
 */
using Microsoft.Xna.Framework;

namespace Fentato.Engine
{
	public sealed class Conversion
	{
	}
}
