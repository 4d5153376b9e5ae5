using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;

using System.Xml.Serialization;

namespace Fentato.Engine
{
	[Serializable]
	public partial class Highscore : IComparable<Highscore>
	{
		public int Rank;
		public string Gamer;
		public long Score;
		public string EventName;
		public bool IsLocal;
		public bool IsGlobal;

		/// <summary>
		/// Not unique: the score is cast to int, and different gamers can sum to the same hash.
		/// </summary>
		public int GetCheapHashCode()
		{
			return Gamer.GetHashCode() + (int)Score;
		}

		/// <summary>
		/// The higher score comes first, so sorting puts the best score at the top.
		/// </summary>
		public int CompareTo(Highscore other)
		{
			return other.Score.CompareTo(Score);
		}
	}
}
