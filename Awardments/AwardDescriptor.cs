/*
 * Public-field record of one award's definition, with a parameterless constructor so XmlSerializer
 * can build it.
 */
using System;
using System.Xml.Serialization;

namespace Awardments
{
    [Serializable]
    public class AwardDescriptor
    {
        public string Name;
        public string RequirementDescription;
        public string ImageTextureName;
        public string IconTextureName;
        public int RequiredProgress;

        public AwardDescriptor()
        {
        }
    }
}
