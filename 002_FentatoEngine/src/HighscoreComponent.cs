using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Net;

namespace Fentato.Engine
{
	public partial class HighscoreComponent : GameComponent
	{
		static HighscoreComponent instance;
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
