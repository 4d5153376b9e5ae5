/*
 * Plays cues, music, 3D cues and ambience on the sound project that SoundManager loads from the
 * game's content folder. Each test reloads that content into the shared singleton.
 */
using System;
using Fentato.Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace Tests
{
	[Collection("Game")]
	public class SoundTests
	{
		readonly SoundManager sound = SoundManager.Instance;

		public SoundTests(GameFixture fixture)
		{
			sound.LoadContent(fixture.Game.Content.RootDirectory);
		}

		[Fact]
		public void CuesMusicVariablesAndVolumesRunOnTheLoadedProject()
		{
			sound.PlayCue("Click");
			sound.PlayMusicCue("Theme");
			Cue music = sound.GetMusicCue("Theme");
			music.Play();
			sound.SetMusicVolume(Volume.Low);
			sound.SetSoundVolume(Volume.Off);
			sound.Update();
			Assert.True(music.IsPlaying);

			sound.SetGlobalVariable("Tension", 0.5f);
			Assert.Equal(0.5f, sound.audioEngine.GetGlobalVariable("Tension"));
			// Unknown names throw: IndexOutOfRangeException for variables and ArgumentException
			// for cues.
			Assert.Throws<IndexOutOfRangeException>(() => sound.SetGlobalVariable("Missing", 1));
			Assert.Throws<ArgumentException>(() => sound.PlayCue("Missing"));
		}

		[Fact]
		public void ThreeDCuesFollowTheirCallbackInFreeSlots()
		{
			int calls = 0;
			int slot = sound.PlayCue("Hum", Vector3.Zero, Vector3.Zero, () => { ++calls; return Vector3.UnitX; });
			Assert.True(sound.IsCuePlaying(slot));
			sound.Update();
			// Each Update calls a playing 3D cue's callback once.
			Assert.Equal(1, calls);

			sound.SetCueVariable(slot, "Intensity", 0.5f);
			Assert.Throws<IndexOutOfRangeException>(() => sound.SetCueVariable(slot, "Missing", 1));
			// Slot numbers out of range, or of a free slot, are ignored instead of throwing.
			sound.SetCueVariable(-1, "Missing", 1);
			sound.SetCueVariable(99, "Missing", 1);
			sound.SetCueVariable(slot + 1, "Missing", 1);

			int played = 1;
			while (sound.PlayCue("Hum", Vector3.One, Vector3.Zero) >= 0)
				++played;
			// played starts at 1 for the Hum already running, so at most eight 3D cues play at
			// once. PlayCue returns a negative slot when none is free.
			Assert.Equal(8, played);
		}

		[Fact]
		public void AmbienceFeedsItsVariableFromItsCallback()
		{
			float value = 0.2f;
			int reads = 0;
			// The starting value 0.2 is set directly, and the callback is first read by the next
			// Update.
			sound.PlayAmbience(1, "Wind", "Intensity", () => { ++reads; return value; }, 0.2f);
			Cue wind = sound.ambientCues[1];
			Assert.True(wind.IsPlaying);
			Assert.Equal(0.2f, wind.GetVariable("Intensity"));

			value = 0.8f;
			sound.Update();
			Assert.Equal(1, reads);
			Assert.Equal(0.8f, wind.GetVariable("Intensity"));
		}
	}
}
