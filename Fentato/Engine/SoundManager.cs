using System;
using System.IO;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;

namespace Fentato.Engine
{
	/// <summary>
	/// Gives the current position of a playing 3D sound.
	/// </summary>
	public delegate Vector3 GetSoundPositionCallback();

	/// <summary>
	/// Gives the current value of an ambience's cue variable.
	/// </summary>
	public delegate float GetSoundVariableValueCallback();

	public sealed partial class SoundManager
	{
		internal AudioEngine audioEngine;
		WaveBank waveBank;
		SoundBank soundBank;
		SoundBank musicBank;
		Cue[] musicCue;
		AudioCategory sfxCategory;
		AudioCategory nonPositionalCategory;
		AudioCategory musicCategory;

		/// <summary>
		/// One slot per 3D emitter: the cue, where it plays from and what moves it.
		/// </summary>
		Cue[] cues;
		AudioEmitter[] emitters;
		GetSoundPositionCallback[] positionCallbacks;

		internal Cue[] ambientCues;
		GetSoundVariableValueCallback[] ambientVariableCallbacks;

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

		/// <summary>
		/// Loads the XACT project: projectName.xgs, its wave bank projectName.xwb, the sound bank
		/// projectName.xsb and the music bank projectNameMusic.xsb, all under the content root.
		/// </summary>
		public void LoadContent(string contentRootDirectory, string projectName)
		{
			audioEngine = new AudioEngine(Path.Combine(contentRootDirectory, projectName + ".xgs"));
			waveBank = new WaveBank(audioEngine, Path.Combine(contentRootDirectory, projectName + ".xwb"));
			soundBank = new SoundBank(audioEngine, Path.Combine(contentRootDirectory, projectName + ".xsb"));
			musicBank = new SoundBank(audioEngine, Path.Combine(contentRootDirectory, projectName + "Music.xsb"));

			sfxCategory = audioEngine.GetCategory("Sfx");
			nonPositionalCategory = audioEngine.GetCategory("NonPositional");
			musicCategory = audioEngine.GetCategory("Music");

			max3DAudioEmitters = 8;
			maxAmbientTracks = 4;
			cues = new Cue[max3DAudioEmitters];
			emitters = new AudioEmitter[max3DAudioEmitters];
			positionCallbacks = new GetSoundPositionCallback[max3DAudioEmitters];
			listenerIndices = new int[max3DAudioEmitters];
			cueSpeedVariableValues = new float[max3DAudioEmitters];
			ambientCues = new Cue[maxAmbientTracks];
			ambientVariableCallbacks = new GetSoundVariableValueCallback[maxAmbientTracks];
			ambientVariableNames = new string[maxAmbientTracks];
			ambientVariableValues = new float[maxAmbientTracks];
		}

		/// <summary>
		/// Plays the cue as a 3D sound in a free emitter slot and returns the slot, or -1 when every
		/// slot holds a playing cue. While it plays, Update moves it to positionCallback's position.
		/// listenerIndex is the CameraManager slot whose camera hears the cue; null means the current
		/// camera, slot 0.
		/// </summary>
		public int PlayCue(string cueName, Vector3 position, Vector3 velocity, GetSoundPositionCallback positionCallback, int? listenerIndex)
		{
			for (int i = 0; i < max3DAudioEmitters; ++i)
			{
				if (cues[i] != null && cues[i].IsPlaying)
					continue;

				cues[i] = soundBank.GetCue(cueName);
				emitters[i] = new AudioEmitter();
				emitters[i].Position = position;
				emitters[i].Velocity = velocity;
				positionCallbacks[i] = positionCallback;
				listenerIndices[i] = listenerIndex ?? 0;
				cues[i].Apply3D(GetListener(listenerIndices[i]), emitters[i]);
				cues[i].Play();
				return i;
			}
			return -1;
		}

		/// <summary>
		/// A listener at the position of the camera in the slot, or at the origin when the slot has
		/// no camera.
		/// </summary>
		static AudioListener GetListener(int cameraIndex)
		{
			AudioListener listener = new AudioListener();
			BaseCamera camera = CameraManager.Instance.CurrentCameras[cameraIndex];
			if (camera != null)
				listener.Position = camera.Position;
			return listener;
		}

		/// <summary>
		/// Call once per frame: runs the audio engine, moves each playing 3D cue to its callback's
		/// position and feeds each ambience's variable from its callback when it has moved by more
		/// than ChangeAmbientVariableThreshold.
		/// </summary>
		public void Update()
		{
			audioEngine.Update();

			for (int i = 0; i < max3DAudioEmitters; ++i)
			{
				if (cues[i] != null && cues[i].IsPlaying && positionCallbacks[i] != null)
				{
					emitters[i].Position = positionCallbacks[i]();
					cues[i].Apply3D(GetListener(listenerIndices[i]), emitters[i]);
				}
			}

			for (int i = 0; i < maxAmbientTracks; ++i)
			{
				if (ambientCues[i] == null || ambientVariableCallbacks[i] == null || ambientVariableNames[i] == null)
					continue;
				float value = ambientVariableCallbacks[i]();
				if (Math.Abs(value - ambientVariableValues[i]) > ChangeAmbientVariableThreshold)
				{
					ambientVariableValues[i] = value;
					ambientCues[i].SetVariable(ambientVariableNames[i], value);
				}
			}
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
