/*
 * Serializable layout data for the credits screen. Credits holds the header title, the fonts, the
 * logo and the spacing for each kind of line, plus the start offset, delay, fade-in time and
 * scroll rate. CreditSection holds a section's title and logo file name.
 */
using System;

using Microsoft.Xna.Framework.GamerServices;

namespace Fentato.Engine
{
	[Serializable]
	public class Credits
	{
		// Header
		public string Title;
		public string TitleFont;
		public string TitleLogoFileName;
		public float TitleSpacing;

		public float TitleLogoSpacing;

		public string ConnectingText;
		public string ConnectingTextFont;
		public float ConnectingTextSpacing;

		public string SectionTitleFont;
		public float SectionTitleSpacing;
		public float SectionSpacing;
		

		public string CreditFont;
		public float CreditSpacing;

		public float StartOffset;

		public float StartDelay;
		public float StartFadeInTime;
		public float ScrollRate;
	}

	[Serializable]
	public class CreditSection
	{
		public string SectionTitle;
		public string SectionLogoFileName;
	}
}
