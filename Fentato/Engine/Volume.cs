/*
 * Six volume levels, 0 to 5, that SoundManager uses as indexes into its six-entry volume tables;
 * for example, Normal (3) gives 0.6.
 */
namespace Fentato.Engine
{
	public enum Volume
	{
		Off = 0,
		VeryLow = 1,
		Low = 2,
		Normal = 3,
		High = 4,
		VeryHigh = 5
	}
}
