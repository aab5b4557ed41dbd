namespace Reactions
{
    /// <summary>
    /// One level: its scene ("" for none), its shape file under Content/, the dots it starts
    /// with, the reactions it needs and the pushers it allows.
    /// </summary>
    public class LevelData
    {
        public string levelSceneFile;
        public string levelDataFile;
        public int startingDots;
        public int reactionsNeeded;
        public int modifiersAllowed;

        public LevelData(string levelSceneFile, string levelDataFile, int startingDots, int reactionsNeeded, int modifiersAllowed)
        {
            this.levelSceneFile = levelSceneFile;
            this.levelDataFile = levelDataFile;
            this.startingDots = startingDots;
            this.reactionsNeeded = reactionsNeeded;
            this.modifiersAllowed = modifiersAllowed;
        }
    }
}
