/*
 * Class with no state, whose constructor does nothing.
 */
namespace Fentato.Engine
{
	public class PseudoRandom
	{
		public PseudoRandom()
		{
		}
	}
}
