using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;

namespace Fentato.Engine
{
	public sealed partial class SoundManager
	{
		/// <summary>
		/// Compared against squared distances, so no square root is needed.
		/// </summary>
		private static float LISTENER_HYSTERISIS_DISTANCE_SQUARED = 20.0f;

		private static readonly SoundManager instance = new SoundManager();
		private int max3DAudioEmitters;
		private int maxAmbientTracks;

		private int[] listenerIndices;

		float[] cueSpeedVariableValues;
		public static SoundManager Instance
		{
			get { return instance;  }
		}

		public float ChangeSpeedVariableThreshold = 0.00001f;
		public float ChangeAmbientVariableThreshold = 0.00001f;

		float verticalHeight2D;

		private SoundManager()
		{
			// Room for two music cues.
			musicCue = new Cue[2];
		}

		public void LoadContent(string contentRootDirectory)
		{
			LoadContent(contentRootDirectory, "AvaGlide");
		}

		public Cue GetMusicCue(string cueName)
		{
			return musicBank.GetCue(cueName);
		}

		public void PlayMusicCue(string cueName)
		{
			musicBank.PlayCue(cueName);
		}

		public void PlayCue(string cueName)
		{
			soundBank.PlayCue(cueName);
		}

		public int PlayCue(string cueName, Vector3 position, Vector3 velocity)
		{
			return PlayCue(cueName, position, velocity, null, null);
		}

		public int PlayCue(string cueName, Vector3 position, Vector3 velocity, GetSoundPositionCallback positionCallback)
		{
			return PlayCue(cueName, position, velocity, positionCallback, null);
		}

		/// <summary>
		/// Out-of-range indices and empty emitter slots are ignored.
		/// </summary>
		public void SetCueVariable(int cueIndex, string variableName, float value)
		{
			if (cueIndex >= 0 && cueIndex < max3DAudioEmitters && cues[cueIndex] != null)
			{
				cues[cueIndex].SetVariable(variableName, value);
			}
		}

		float[] ambientVariableValues;
		string[] ambientVariableNames;

		/// <summary>
		/// The cue is fetched fresh on each call and the start value is applied before Play, so the
		/// first frame already hears it; a null variable name skips the variable.
		/// </summary>
		public void PlayAmbience(int ambientIndex, string cueName, string variableName, GetSoundVariableValueCallback variableCallback, float variableStartValue)
		{
			ambientCues[ambientIndex] = soundBank.GetCue(cueName);
			ambientVariableCallbacks[ambientIndex] = variableCallback;
            ambientVariableNames[ambientIndex] = variableName;
			ambientVariableValues[ambientIndex] = variableStartValue;

            if (ambientVariableNames[ambientIndex] != null)
            {
                ambientCues[ambientIndex].SetVariable(ambientVariableNames[ambientIndex], variableStartValue);
            }

			ambientCues[ambientIndex].Play();
		}

		/// <summary>
		/// Does no bounds check, so the index must lie inside the cue array.
		/// </summary>
		public bool IsCuePlaying(int cueIndex)
		{
			if (cues[cueIndex] != null && cues[cueIndex].IsPlaying)
				return true;
			else
				return false;
		}

		public void EmptyGarbage()
		{
		}

		public void SetGlobalVariable(string variableName, float value)
		{
			audioEngine.SetGlobalVariable(variableName, value);
		}

		//===== Volume ========================================================
		// A value between 0.0f and 1.0f.
		private static float[] musicVolumeToValue = new float[] { 0.0f, 0.2f, 0.4f, 0.6f, 0.8f, 1.0f };
		/// <summary>
		/// Indexed by the Volume enum: Off is 0 maps to 0.0, and VeryHigh is 5 maps to 1.0, in
		/// steps of 0.2.
		/// </summary>
		private static float[] fxVolumeToValue = new float[] { 0.0f, 0.2f, 0.4f, 0.6f, 0.8f, 1.0f };

		/// <summary>
		/// One setting drives both the positional and the non-positional effect categories.
		/// </summary>
		public void SetSoundVolume(Volume soundVolume)
		{
			sfxCategory.SetVolume(fxVolumeToValue[(int)soundVolume]);
			nonPositionalCategory.SetVolume(fxVolumeToValue[(int)soundVolume]);
		}

		public void SetMusicVolume(Volume musicVolume)
		{
			musicCategory.SetVolume(musicVolumeToValue[(int)musicVolume]);
		}
	}
}
