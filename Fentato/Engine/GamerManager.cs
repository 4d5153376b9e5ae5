/*
 * Tracks the current player and the split-screen and cooperative modes, and answers whether a
 * player is signed in to Live. In cooperative split screen one check covers pads 0 and 1 together,
 * whichever player is asked about.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;


namespace Fentato.Engine
{
	public class PlayerControllerPairing
	{
		public string playerName;
		public bool signedInPlayer;

		public bool signedInToLive;
	}

	public partial class GamerManager
	{
		int currentPlayer;
		
		bool splitScreen;
		public bool SplitScreen
		{
			get { return splitScreen; }
		}
		
		bool cooperative;
		public bool Cooperative
		{
			get { return cooperative; }
		}
	
		CameraArrangement screenArrangement;
		
		private static readonly string[] offlineGamerNames = new string[]
		{
			"player one",
			"player two",
			"player three",
			"player four"
		};

		public int CurrentPlayer
		{
			get { return currentPlayer; }
		}

		/// <summary>
		/// currentPlayer plus one; for example, 1 gives 2.
		/// </summary>
		public int NextPlayer
		{
			get { return currentPlayer + 1; }
		}

		/// <summary>
		/// Example: in cooperative split screen, with pad 0 signed in and pad 1 not, the result is
		/// false for any playerNumber.
		/// </summary>
		public bool IsPlayerSignedInToLive(int playerNumber)
		{
			if (splitScreen && cooperative)
			{
				return IsPlayerSignedInToLive_Internal(0) && 
					IsPlayerSignedInToLive_Internal(1);
			}
			else
			{
				return IsPlayerSignedInToLive_Internal(playerNumber);
			}
		}

		/// <summary>
		/// False when nobody is signed in on the player's pad.
		/// </summary>
		bool IsPlayerSignedInToLive_Internal(int playerNumber)
		{
			SignedInGamer gamer = SignedInGamer.Get((PlayerIndex)playerNumber);
			return gamer != null && gamer.IsSignedInToLive;
		}
	}
}
