/*
 * Adds ghosts, the compressed recordings behind scores, to the high-score tables. Each table has
 * its own dictionary of ghosts. Each ghost is keyed by that table's own Highscore entry, which
 * FindEntry finds by event, gamer and score. Default ghosts are attached just after the default
 * scores enter the tables. Stored ghosts are read and written from UpdateScoreStorage, before the
 * base class's score step. When a network gamer leaves, every ghost queue and buffer naming them
 * is cleared along with the base class's score queues.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

namespace Fentato.Engine
{
	public delegate void AddGhostCallback(Highscore score, Ghost ghost);

	public partial class GhostHighscoreComponent : HighscoreComponent
	{
		/// <summary>
		/// Each ReceiveGhostBuffer allocates this many bytes up front.
		/// </summary>
		const int MAX_COMPRESSED_GHOST_SIZE = 16384;

		/// <summary>
		/// Set once ghosts have been read; until then UpdateStorageState keeps trying to load them.
		/// </summary>
		bool hasReadGhosts_;
		/// <summary>
		/// The scoreSaves_ count the ghosts were last written for; when the two differ, the tables
		/// have been saved since then.
		/// </summary>
		int ghostSaves_;
		/// <summary>
		/// Each ghost is kept under the table score it was recorded for.
		/// </summary>
		internal Dictionary<Highscore, Ghost> globalGhosts_ = new Dictionary<Highscore, Ghost>();
		internal Dictionary<Highscore, Ghost> localGhosts_ = new Dictionary<Highscore, Ghost>();

		/// <summary>
		/// The ghost being sent and the gamer receiving it; both are cleared together when that
		/// gamer leaves.
		/// </summary>
		SendGhost currentlySendingGhost;
		NetworkGamer currentlySendingGhostTo;
		internal List<NetworkGamer> ghostRequestSend_ = new List<NetworkGamer>();
		internal List<NetworkGamer> ghostSend_ = new List<NetworkGamer>();
		internal List<NetworkGamer> ghostReceiveBuffer_ = new List<NetworkGamer>();
		internal List<NetworkGamer> waitingForGhostRequests_ = new List<NetworkGamer>();
		internal List<NetworkGamer> sentFinishedTo_ = new List<NetworkGamer>();
		internal List<NetworkGamer> finishedGhostRequests_ = new List<NetworkGamer>();

		public GhostHighscoreComponent(Game game)
			: base(game)
		{
		}

		// Member Types
		partial class GhostRequest
		{
			public string GamerTag;
			public long Score;

			public GhostRequest(string gamerTag, long score)
			{
				GamerTag = gamerTag;
				Score = score;
			}
		}

		partial class SendGhost
		{
			public string Event;
			public string GamerTag;
			public long Score;
			public byte[] CompressedGhost;
			public int BufferIndex;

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
			public string Event;
			public string GamerTag;
			public long Score;
			public byte[] CompressedGhost;
			int bufferLength;
			int bufferIndex;
			bool corrupted;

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
				// Allocated once at full size; Initialise resets the other fields without
				// reallocating, so one buffer can be reused for another ghost.
				CompressedGhost = new byte[MAX_COMPRESSED_GHOST_SIZE];
				Initialise(eventName, gamerTag, score, bufferLength);
			}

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

		public void SetEventList(
			string[] eventList,
			Dictionary<string, List<int>> medalScores,
			List<Highscore> defaultScores,
			List<Ghost> defaultGhosts)
		{
			// The base call must come first: it puts the default scores into the tables, where
			// AddDefaultGhosts finds its keys.
			SetEventList(eventList, medalScores, defaultScores);
			AddDefaultGhosts(defaultScores, defaultGhosts);
		}

		/// <summary>
		/// Each default ghost is kept with each table's entry for the default score of the same Score.
		/// </summary>
		void AddDefaultGhosts(List<Highscore> defaultScores, List<Ghost> defaultGhosts)
		{
			foreach (Ghost ghost in defaultGhosts)
			{
				// Matches on Score alone and takes the first default score with that value; a
				// ghost with no match is skipped. A score flagged for both tables has a separate
				// copy in the local table, so each table is searched for its own entry.
				Highscore score = defaultScores.Find(h => h.Score == ghost.Score);
				if (score != null && score.IsGlobal)
					globalGhosts_[FindEntry(aggregateGlobalHighscores_, score)] = ghost;
				if (score != null && score.IsLocal)
					localGhosts_[FindEntry(aggregateLocalHighscores_, score)] = ghost;
			}
		}

		/// <summary>
		/// A ghost read back is kept with the table score of the same event, gamer and score.
		/// </summary>
		void AddGhost(Highscore score, Ghost ghost)
		{
			// A score read from storage is a new object, so the key must be the matching entry
			// already in the table; when there is no such entry the ghost is dropped.
			Highscore match = FindEntry(score.IsLocal ? aggregateLocalHighscores_ : aggregateGlobalHighscores_, score);
			if (match != null)
				(score.IsLocal ? localGhosts_ : globalGhosts_)[match] = ghost;
		}

		/// <summary>
		/// The ghosts follow the scores: read once the tables are read, written after each save of
		/// the tables.
		/// </summary>
		void UpdateStorageState()
		{
			// Ghosts wait for the scores, because AddGhost needs the loaded table entries to
			// attach to.
			if (!HasReadFile)
				return;
			// LoadGhosts returns false when no device is ready, so the load is tried again on the
			// next call.
			if (!hasReadGhosts_)
				hasReadGhosts_ = StorageManager.Instance.LoadGhosts(AddGhost);
			else if (ghostSaves_ != scoreSaves_ && StorageManager.Instance.SaveGhosts(globalGhosts_, localGhosts_))
				ghostSaves_ = scoreSaves_;
		}

		void RemoveGamerFromGhostRequestSend(NetworkGamer toRemove)
		{
			// RemoveAll with the gamer's Equals removes every matching entry, duplicates included;
			// the methods below do the same.
			ghostRequestSend_.RemoveAll(toRemove.Equals);
		}

		void RemoveGamerFromGhostSend(NetworkGamer toRemove)
		{
			ghostSend_.RemoveAll(toRemove.Equals);
		}

		void RemoveGamerFromGhostReceiveBuffer(NetworkGamer toRemove)
		{
			ghostReceiveBuffer_.RemoveAll(toRemove.Equals);
		}

		void RemoveGamerFromWaitingForGhostRequests(NetworkGamer toRemove)
		{
			waitingForGhostRequests_.RemoveAll(toRemove.Equals);
		}

		void RemoveGamerFromSentFinishedTo(NetworkGamer toRemove)
		{
			sentFinishedTo_.RemoveAll(toRemove.Equals);
		}

		void RemoveGamerFromFinishedGhostRequests(NetworkGamer toRemove)
		{
			finishedGhostRequests_.RemoveAll(toRemove.Equals);
		}

		protected override bool UpdateScoreStorage()
		{
			// Runs before the base step. On the frame the base finishes loading scores, the ghosts
			// load one call later. A save the base finishes raises scoreSaves_ at once, and the
			// ghosts are written on the next call.
			UpdateStorageState();
			return base.UpdateScoreStorage();
		}

		void RemoveGamerAsCurrentlySendingGhostTo(NetworkGamer toRemove)
		{
			// Uses == here, while the list removals use Equals.
			if (currentlySendingGhostTo == toRemove)
			{
				currentlySendingGhost = null;
				currentlySendingGhostTo = null;
			}
		}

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
