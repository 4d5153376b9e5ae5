/*
 * Holds one achievement's name, description, texture names and progress counter; it is built from
 * a descriptor and advanced by the manager through internal members. Progress counts up toward
 * RequiredProgress, and the award is complete once it reaches that value. The increment and
 * minimum paths clamp progress at the requirement. Textures are loaded lazily from a
 * ContentManager and kept until cleared, so repeat load calls do nothing while a texture is held.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Awardments
{
    public class Award
    {
        // Fields
        private string name;
        private string requirementDescription;

        /// <summary>
        /// Asset names passed to ContentManager.Load; a null name means that texture is never
        /// loaded.
        /// </summary>
        private string imageTextureName, iconTextureName;
        private Texture2D icon, image;

        private int progress;
        private int requiredProgress;
        
        // Properties
        public string Name
        {
            get { return name; }
        }

        public string RequirementDescription
        {
            get { return requirementDescription; }
        }

        public Texture2D Icon
        {
            get { return icon; }
            internal set { icon = value; }
        }

        public Texture2D Image
        {
            get { return image; }
            internal set { image = value; }
        }

        public int Progress
        {
            get { return progress; }
            internal set { progress = value; }
        }

        public int RequiredProgress
        {
            get { return requiredProgress; }
        }

        public bool IsComplete
        {
            // A requirement of zero or less makes a new award complete at once.
            get { return progress >= requiredProgress; }
        }

        // Methods
        public void LoadImage(ContentManager content)
        {
            // Loads at most once while the image is held; after the manager's NullImages clears
            // it, the next call loads it again.
            if (image==null && imageTextureName != null)
                image = content.Load<Texture2D>(imageTextureName);
        }

        internal Award(AwardDescriptor load)
        {
            this.name = load.Name;
            this.requirementDescription = load.RequirementDescription;

            this.progress = 0;
            this.requiredProgress = load.RequiredProgress;

            this.iconTextureName = load.IconTextureName;
            this.imageTextureName = load.ImageTextureName;
            this.icon = null;
            this.image = null;
        }

        internal void IncrementProgress()
        {
            // Clamped so progress never passes the requirement: with a requirement of 3, a fourth
            // increment still leaves progress at 3.
            progress ++;
            if(progress>requiredProgress)
                progress= requiredProgress;
        }

        internal void SetMinimumProgress(int minimum)
        {
            // Only ever raises progress: progress 5 with minimum 2 stays 5, while minimum 10
            // against a requirement of 8 gives 8.
            if (progress < minimum)
            {
                progress = minimum;
                if (progress > requiredProgress)
                    progress = requiredProgress;
            }
        }

        internal void LoadIcon(ContentManager content)
        {
            if (icon == null && iconTextureName != null)
                icon = content.Load<Texture2D>(iconTextureName);
        }
    }
}
