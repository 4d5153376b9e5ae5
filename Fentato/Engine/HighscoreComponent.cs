using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Net;

namespace Fentato.Engine
{
	public delegate void AddScoreCallback(Highscore score);
	public delegate void AsynchLoadCallback(bool success);
	public delegate void AsynchSaveCallback(bool success);

	public partial class HighscoreComponent : GameComponent
	{
		static HighscoreComponent instance;

		float timeBetweenSaves = 60.0f;
		float timeSinceSave_;
		bool saveSoon_;
		protected bool allowGarbageCreation = true;
		bool hasReadFile_;
		bool inDeadSession;
		/// <summary>
		/// Counts the saves that finished, so the ghosts can follow each one.
		/// </summary>
		protected int scoreSaves_;
		string[] eventList_;
		Dictionary<string, List<int>> medalScores_;
		internal List<Highscore> aggregateGlobalHighscores_ = new List<Highscore>();
		internal List<Highscore> aggregateLocalHighscores_ = new List<Highscore>();
		internal List<NetworkGamer> scoreSend_ = new List<NetworkGamer>();
		internal List<NetworkGamer> hashSend_ = new List<NetworkGamer>();

		public HighscoreComponent(Game game)
			: base(game)
		{
			instance = this;
		}

		/// <summary>
		/// Sharing scores needs gamer services, so the component is added when the game has none.
		/// </summary>
		public override void Initialize()
		{
			if (!new List<IGameComponent>(Game.Components).Exists(FilterGamerServicesComponent))
				Game.Components.Add(new GamerServicesComponent(Game));
			base.Initialize();
		}

		public override void Update(GameTime gameTime)
		{
			timeSinceSave_ += (float)gameTime.ElapsedGameTime.TotalSeconds;
			UpdateScoreStorage();
			UpdateInDeadSession();
			base.Update(gameTime);
		}

		/// <summary>
		/// Keeps the events and medal scores, and puts each default score into the tables its
		/// IsGlobal and IsLocal flags name.
		/// </summary>
		public void SetEventList(string[] eventList, Dictionary<string, List<int>> medalScores, List<Highscore> defaultScores)
		{
			eventList_ = eventList;
			medalScores_ = medalScores;
			defaultScores.ForEach(AddNewScore);
		}

		/// <summary>
		/// Puts the score into the global and local tables its flags name, after the scores of its
		/// event that are as good, and ranks that event again. A score flagged for both tables gets a
		/// local entry of its own, so each table keeps its own rank. A score the table already holds,
		/// for the same event, gamer and score, is not added twice.
		/// </summary>
		public void AddNewScore(Highscore score)
		{
			if (score.IsGlobal)
				AddToTable(aggregateGlobalHighscores_, score);
			if (score.IsLocal)
				AddToTable(aggregateLocalHighscores_, score.IsGlobal ? new Highscore { Gamer = score.Gamer, Score = score.Score, EventName = score.EventName, IsLocal = true } : score);
		}

		/// <summary>
		/// The table's entry for the same event, gamer and score, or null.
		/// </summary>
		protected static Highscore FindEntry(List<Highscore> table, Highscore score)
		{
			return table.Find(h => h.EventName == score.EventName && h.Gamer == score.Gamer && h.Score == score.Score);
		}

		static void AddToTable(List<Highscore> table, Highscore score)
		{
			if (FindEntry(table, score) != null)
				return;
			int index = table.FindIndex(h => h.EventName == score.EventName && score.CompareTo(h) < 0);
			table.Insert(index < 0 ? table.Count : index, score);
			int rank = 0;
			foreach (Highscore h in table)
				if (h.EventName == score.EventName)
					h.Rank = ++rank;
		}

		void FinishedLoadScores(bool success)
		{
			hasReadFile_ = true;
		}

		/// <summary>
		/// A failed save stays pending.
		/// </summary>
		void FinishedSaveScores(bool success)
		{
			if (success)
				++scoreSaves_;
			else
				saveSoon_ = true;
		}

		/// <summary>
		/// Once the storage device is ready the tables are loaded once; a save asked for with
		/// SaveSoon runs once TimeBetweenSaves has passed since the last one. Returns whether a load
		/// or save ran.
		/// </summary>
		protected virtual bool UpdateScoreStorage()
		{
			if (StorageManager.Instance == null || !StorageManager.Instance.HasValidStorageDevice)
				return false;
			if (!hasReadFile_)
				return Load();
			if (saveSoon_ && timeSinceSave_ >= timeBetweenSaves)
			{
				saveSoon_ = false;
				timeSinceSave_ = 0.0f;
				return Save();
			}
			return false;
		}

		/// <summary>
		/// Drops a pending save and ends the session work.
		/// </summary>
		public void StopImmediately()
		{
			saveSoon_ = false;
			inDeadSession = false;
		}

		/// <summary>
		/// The score-sharing session is Xbox system link, which is not rebuilt: cleaning up clears
		/// the send queues and ends the dead session.
		/// </summary>
		void CleanupSession()
		{
			scoreSend_.Clear();
			hashSend_.Clear();
			inDeadSession = false;
		}

		void RemoveGamerFromScoreSend(NetworkGamer toRemove)
		{
			scoreSend_.RemoveAll(toRemove.Equals);
		}

		void RemoveGamerFromHashSend(NetworkGamer toRemove)
		{
			hashSend_.RemoveAll(toRemove.Equals);
		}
		/// <summary>
		/// Predicate for locating the GamerServicesComponent among the game's components; it
		/// matches by type alone, so any subclass also matches.
		/// </summary>
		static bool FilterGamerServicesComponent(IGameComponent gc)
		{
			return gc is GamerServicesComponent;
		}

		public float TimeBetweenSaves
		{
			get { return timeBetweenSaves; }
			set { timeBetweenSaves = value; }
		}

		public static HighscoreComponent Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// Stops all work at once before the base dispose, so no save or network step runs against
		/// a disposed component.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			StopImmediately();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Disabling the component stops its work immediately rather than letting it finish the
		/// current step.
		/// </summary>
		protected override void OnEnabledChanged(object sender, EventArgs args)
		{
			base.OnEnabledChanged(sender, args);
			if (!Enabled)
				StopImmediately();
		}

		/// <summary>
		/// Only raises a flag; the save itself happens later, when the flag is polled.
		/// </summary>
		public void SaveSoon()
		{
			saveSoon_ = true;
		}

		public virtual bool AllowGarbageCreation
		{
			get { return allowGarbageCreation; }
		}

		/// <summary>
		/// Loading runs through the storage manager: each score read is handed to AddNewScore, and
		/// FinishedLoadScores runs once the load ends.
		/// </summary>
		protected virtual bool Load()
		{
			return StorageManager.Instance.LoadScores(new AddScoreCallback(AddNewScore), new AsynchLoadCallback(FinishedLoadScores));
		}

		/// <summary>
		/// Writes both the global and the local aggregate tables in one call; FinishedSaveScores
		/// reports the result.
		/// </summary>
		protected virtual bool Save()
		{
			return StorageManager.Instance.SaveScores(aggregateGlobalHighscores_, aggregateLocalHighscores_, new AsynchSaveCallback(FinishedSaveScores));
		}

		public bool HasReadFile
		{
			get { return hasReadFile_; }
		}

		/// <summary>
		/// A dead session is cleaned up only while garbage creation is allowed, so teardown never
		/// allocates at a time when allocation is off.
		/// </summary>
		private void UpdateInDeadSession()
		{
			if (inDeadSession && allowGarbageCreation)
				CleanupSession();
		}

		/// <summary>
		/// Drops a departed gamer from both the score queue and the hash queue, so nothing further
		/// is sent to that gamer.
		/// </summary>
		protected virtual void RemoveGamerFromSendData(NetworkGamer toRemove)
		{
			RemoveGamerFromScoreSend(toRemove);
			RemoveGamerFromHashSend(toRemove);
		}
	}
}
