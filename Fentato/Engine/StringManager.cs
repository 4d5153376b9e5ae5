/*
 * Singleton holding a string array exposed as IntStrings; the constructor is private, and the
 * instance field is null unless set inside the class.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

using System.Xml.Serialization;

namespace Fentato.Engine
{
	public class StringManager
    {
        private static StringManager instance = null;

        public static StringManager Instance
        {
            get
            {
                return instance;
            }
        }

        string[] intStrings;
        /// <summary>
        /// Returns the array itself, so callers share it.
        /// </summary>
        public string[] IntStrings
        {
            get { return intStrings; }
        }

        private StringManager()
        {
        }
	}
}
