/*
 * Keeps the single shared set of awards keyed by name, advances their progress, and queues
 * completed awards so a presenter shows them one at a time. Initialise must run before the other
 * members, because it builds the dictionary they read and subscribes the presentation handler to
 * AwardCompleted. Progress calls raise AwardProgressed and, on reaching the requirement,
 * AwardCompleted. That handler shows the award at once, or queues it if the presenter is busy or
 * absent. Update, called repeatedly, hands the next queued award to the presenter whenever it is
 * idle.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Awardments
{
    public delegate void AwardCompletedEventHandler(Award completedAward);
    public delegate void AwardProgressedEventHandler(Award progressedAward);

    public interface AwardPresenter
    {
        void ShowAwardCompleted(Award award);
        bool IsShowingAwardCompleted();
    }

    public class AwardsManager
    {
        /// <summary>
        /// Created on first access to Instance; the private constructor keeps this the only
        /// instance.
        /// </summary>
        static AwardsManager instance = null;
        public static AwardsManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new AwardsManager();
                return instance;
            }
        }

        public event AwardCompletedEventHandler AwardCompleted;
        public event AwardProgressedEventHandler AwardProgressed;

        private Dictionary<string, Award> awards;
        private Queue<Award> awardsToBePresented;
        /// <summary>
        /// The award last handed to the presenter, kept so it can be re-queued if the presenter is
        /// replaced; Update clears it once the presenter is idle and the queue is empty.
        /// </summary>
        private Award currentlyPresentingAward;
        private AwardPresenter presenter;

        public Dictionary<string,Award>.ValueCollection AllAwards {
            get { return awards.Values; }
        }

        public AwardPresenter Presenter
        {
            get { return presenter; }
            set
            {
                // Re-queues whatever the old presenter was showing, so the new presenter shows it
                // again.
                if (presenter != null && currentlyPresentingAward != null)
                {
                    awardsToBePresented.Enqueue(currentlyPresentingAward);
                }
                presenter = value;
            }
        }

        void PresentAwardCompleted(Award completedAward)
        {
            // With no presenter, or one that is still busy, the award waits in the queue until
            // Update finds the presenter idle.
            if (presenter == null || presenter.IsShowingAwardCompleted())
            {
                awardsToBePresented.Enqueue(completedAward);
            }
            else
            {
                presenter.ShowAwardCompleted(completedAward);
                currentlyPresentingAward = completedAward;
            }
        }

        private AwardsManager()
        {
            awardsToBePresented = new Queue<Award>();
        }

        public void Initialise(List<AwardDescriptor> loadAwardments, List<AwardProgress> awardmentsSaved)
        {
            LoadAwards(loadAwardments);
            // A null saved list leaves every award at zero progress.
            if (awardmentsSaved != null)
                UpdateWithSavedProgress(awardmentsSaved);
        }

        public void LoadAwardIcons(ContentManager content)
        {
            // Load all the award icons
            foreach(Award a in awards.Values)
                a.LoadIcon(content);
        }

        public void NullImages()
        {
            foreach(Award a in awards.Values)
                a.Image = null;
        }

        public void Update()
        {
            if (presenter != null)
            {
                if (!presenter.IsShowingAwardCompleted())
                {
                    if (awardsToBePresented.Count > 0)
                    {
                        // PresentAwardCompleted will show this award directly, because the
                        // presenter was just found idle.
                        Award nextAward = awardsToBePresented.Dequeue();
                        PresentAwardCompleted(nextAward);
                    }
                    else
                    {
                        currentlyPresentingAward = null;
                    }
                }
            }
        }

        internal void LoadAwards(List<AwardDescriptor> loadAwardments)
        {
            // Replaces any earlier set, discarding its progress; a duplicate Name makes
            // Dictionary.Add throw.
            awards = new Dictionary<string, Award>();

            foreach (AwardDescriptor award in loadAwardments)
                awards.Add(award.Name, new Award(award));

            // Completed awards always feed the presentation queue after this point, so
            // AwardCompleted has a subscriber when it is raised. A later load joins it only once.
            AwardCompleted -= PresentAwardCompleted;
            AwardCompleted += PresentAwardCompleted;
        }

        internal void UpdateWithSavedProgress(List<AwardProgress> awardmentsSaved)
        {
            foreach (AwardProgress award in awardmentsSaved)
            {
                // Saved entries whose names are no longer defined are skipped, and matching values
                // are assigned exactly as stored.
                if (awards.ContainsKey(award.Name))
                    awards[award.Name].Progress = award.Progress;
            }
        }

        public Award GetAward(string awardName)
        {
            // Throws KeyNotFoundException for an unknown name.
            return awards[awardName];
        }

        public void IncrementAwardProgress(Award award)
        {
            // Awards that are already complete are ignored, so AwardCompleted fires only on the
            // step that reaches the requirement.
            if (!award.IsComplete)
            {
                award.IncrementProgress();
                if (AwardProgressed!=null)
                    AwardProgressed(award);
                if (award.IsComplete)
                    AwardCompleted(award);
            }
        }

        public void SetMinimumAwardProgress(Award award, int progress)
        {
            if (!award.IsComplete)
            {
                // Checked before the call, since the old value is lost afterwards; AwardProgressed
                // fires only when progress actually rose.
                bool changed = award.Progress < progress;
                award.SetMinimumProgress(progress);
                if (changed && AwardProgressed != null)
                    AwardProgressed(award);
                // With requirement 10, progress 4 and minimum 12, progress clamps to 10 and both
                // events are raised.
                if(award.IsComplete)
                    AwardCompleted(award);
            }
        }

        public List<AwardProgress> GetAwardProgress()
        {
            // Builds a fresh snapshot of every award, in the form Initialise accepts as saved
            // progress.
            List<AwardProgress> progress = new List<AwardProgress>();
            foreach (Award award in awards.Values)
                progress.Add(new AwardProgress(award));
            return progress;
        }
    }
}
