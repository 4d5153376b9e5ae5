/*
 * Helper class with no members and only the default constructor.
 */
#region Using Statements
using Microsoft.Xna.Framework;
#endregion

namespace Fentato.Engine
{
	public class MatrixHelper
    {
    }
}
