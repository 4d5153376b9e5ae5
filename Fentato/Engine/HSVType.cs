using Microsoft.Xna.Framework;

namespace Fentato.Engine
{
	public class HSVType
	{
		/// <summary>
		/// A hue of -1 stands for no colour; every other value lies between 0 and 1.
		/// </summary>
		public static readonly float UNDEFINED_HUE = -1.0f;

		// Make all values between 0 and 1;
		public float H; // Hue (allow value to represent no color)
		public float S; // Saturation
		public float V; // Value
		public float A; // Alpha
	}
}
