using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

namespace Fentato.Engine
{
	public partial class GhostHighscoreComponent : HighscoreComponent
	{
		// Member Types
		partial class GhostRequest
		{
			public GhostRequest(string gamerTag, long score)
			{
				GamerTag = gamerTag;
				Score = score;
			}
		}

		partial class SendGhost
		{
			public SendGhost(string eventName,
				string gamerTag, long score, byte[] compressedGhost)
			{
				Event = eventName;
				GamerTag = gamerTag;
				Score = score;
				CompressedGhost = compressedGhost;
				BufferIndex = 0;
			}
		}

		partial class ReceiveGhostBuffer
		{
			public int BufferLength
			{
				get { return bufferLength; }
			}

			public bool Corrupted
			{
				get { return corrupted; }
			}

			public ReceiveGhostBuffer(string eventName,
				string gamerTag, long score, int bufferLength)
			{
				// The buffer is sized once to the maximum compressed ghost size and reused, so a
				// later Initialise allocates nothing.
				CompressedGhost = new byte[MAX_COMPRESSED_GHOST_SIZE];
				Initialise(eventName, gamerTag, score, bufferLength);
			}

			/// <summary>
			/// Resets the buffer for a new transfer and rewinds the write index to zero; the byte
			/// array is kept as it is.
			/// </summary>
			public void Initialise(string eventName,
				string gamerTag, long score, int bufferLength)
			{
				Event = eventName;
				GamerTag = gamerTag;
				Score = score;
				this.bufferLength = bufferLength;
				bufferIndex = 0;
			}
		}


		public override bool AllowGarbageCreation
		{
			get { return allowGarbageCreation; }
		}

		/// <summary>
		/// The base event list is set first because the default ghosts are matched against the
		/// default scores it installs.
		/// </summary>
		public void SetEventList(
			string[] eventList,
			Dictionary<string, List<int>> medalScores,
			List<Highscore> defaultScores,
			List<Ghost> defaultGhosts)
		{
			SetEventList(eventList, medalScores, defaultScores);
			AddDefaultGhosts(defaultScores, defaultGhosts);
		}

		/// <summary>
		/// Ghost storage state is brought up to date before the base score storage step runs.
		/// </summary>
		protected override bool UpdateScoreStorage()
		{
			UpdateStorageState();
			return base.UpdateScoreStorage();
		}

		/// <summary>
		/// Clears the ghost in progress only when it was going to this gamer; a transfer to anyone
		/// else keeps running.
		/// </summary>
		void RemoveGamerAsCurrentlySendingGhostTo(NetworkGamer toRemove)
		{
			if (currentlySendingGhostTo == toRemove)
			{
				currentlySendingGhost = null;
				currentlySendingGhostTo = null;
			}
		}

		/// <summary>
		/// Every per-gamer queue is purged, the base score and hash data first, so a gamer who
		/// leaves mid-transfer leaves no stale entries behind.
		/// </summary>
		protected override void RemoveGamerFromSendData(NetworkGamer toRemove)
		{
			base.RemoveGamerFromSendData(toRemove);
			RemoveGamerFromGhostRequestSend(toRemove);
			RemoveGamerFromGhostSend(toRemove);
			RemoveGamerFromGhostReceiveBuffer(toRemove);
			RemoveGamerAsCurrentlySendingGhostTo(toRemove);
			RemoveGamerFromWaitingForGhostRequests(toRemove);
			RemoveGamerFromSentFinishedTo(toRemove);
			RemoveGamerFromFinishedGhostRequests(toRemove);
		}
	}
}
