using System;
using EasyStorage;
using FlatRedBall;
using Microsoft.Xna.Framework;
using System.Xml.Serialization;

namespace Reactions
{
    // The data that we save and load from XML.
    [Serializable]
    public class PlayerSaveData
    {
        /// <summary>
        /// Public fields, so XmlSerializer writes and reads each of them.
        /// </summary>
        public string GamerTag;
        public int LastLevelCleared;
        public int HighScore;
    }
}
