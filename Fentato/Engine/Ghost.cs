/*
 * Pairs a recorded ghost's compressed bytes with the score it was recorded for.
 */
namespace Fentato.Engine
{
	public class Ghost
	{
		public byte[] CompressedGhost;
		public long Score;

		public Ghost(byte[] compressedGhost, long score)
		{
			CompressedGhost = compressedGhost;
			Score = score;
		}
	}
}
