/*
 * Serializable settings records: SavedSettings covers the whole game (fullscreen, window size,
 * effect and music volume), and PlayerSavedSettings covers one player. Each ends with 16 padding
 * ints.
 */
using System;

namespace Fentato.Engine
{
	[Serializable]
	public class SavedSettings
	{
		public int fullscreen;
		public int windowWidth;
		public int windowHeight;
		public Volume sfxVolume;
		public Volume musicVolume;
		public int[] padding = new int[16];
	};
	
	[Serializable]
	public class PlayerSavedSettings
	{
		public Sensitivity sensitivity;
		public int vibration;
		public int invertY;
		public int invertCameraY;
		public int toggleCompass;
		public int playedMoreThanOnce;
		public int autoCenter;
		public int eventsPlayedBitField;
		public static float[] SensitivityScale
		{
			get { return sensitivityScale; }
		}
		/// <summary>
		/// Static, so XmlSerializer leaves it out of saved files; it holds five factors from 0.3 to
		/// 1.7 in steps of 0.35.
		/// </summary>
		static float[] sensitivityScale = new float[] {0.3f, 0.65f, 1.0f, 1.35f, 1.7f};
		
		public int[] padding = new int[16];
	};
}
