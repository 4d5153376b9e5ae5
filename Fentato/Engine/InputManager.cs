/*
 * Per-pad input state: a five-level Sensitivity, the pad count, heartbeat rumble timings, and
 * per-pad arrays for each motor's vibration and falloff.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace Fentato.Engine
{
	public enum Sensitivity
	{
		VeryLow = 0,
		Low = 1,
		Normal  = 2,
		High = 3,
		VeryHigh = 4
	}
	
	public sealed class InputManager
	{
		public const int MaxInputs = 4;
		const float minVibration = 0.001f;

		float heartStrengthA = 0.7f;
		float heartStrengthB = 0.7f;
		float heartDurationA = 0.06f;
		float heartPauseDuration = 0.06f;
		float heartDurationB = 0.1f;
		float[] heartBeatBPM;
		float[] heartTimer;

		float[] leftMotorVibration;
		float[] leftMotorVibrationFalloff;
		
		float[] rightMotorVibration;
		float[] rightMotorVibrationFalloff;

		/// <summary>
		/// The array reference is readonly, but its entries can still be changed.
		/// </summary>
		public readonly bool[] GamePadWasConnected = new bool[MaxInputs];
	}
}
