/*
 * Holds an avatar's expression timers: overall emotion, blinking and the gaps between blinks,
 * looking around, excitement, fright, and a dazed timer for each eye.
 */
using Fentato.Engine;

namespace Fentato.Engine
{
	public class AvatarEmotion
	{
		float emotionTimer;
		
		float noBlinkTimer;
		float blinkTimer;

		float noLookTimer;
		float lookTimer;

		float excitedTimer;
		
		float frightenedTimer;

		float leftEyeDazedTimer;
		float rightEyeDazedTimer;

		const float LOOK_TIME = 3.0f;
		const float VARIATION_TIME = 2.41e-43f;
		
		const float DAZED_EYES_TIME = 0.0f;

		float defaultNoBlinkTime;
	}
}
