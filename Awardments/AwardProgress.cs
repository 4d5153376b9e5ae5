/*
 * Saved snapshot of one award's progress, matched back to its award by name when saved state is
 * loaded.
 */
using System;

namespace Awardments
{
    [Serializable]
    public class AwardProgress
    {
        public string Name;
        public int Progress;


        public AwardProgress()
        {
        }

        public AwardProgress(Award award)
        {
            this.Name = award.Name;
            this.Progress = award.Progress;
        }
    }
}
