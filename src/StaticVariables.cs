using Microsoft.Xna.Framework;

namespace Reactions
{
    /// <summary>
    /// What the screens share: the level being played, the level table and the chosen player.
    /// </summary>
    public static class StaticVariables
    {
        public static int levelNumber = 1;

        // Starting dots stay well under PlayArea's pool of 101, which also gives the dot that A
        // places.
        public static LevelData[] gameLevels = new LevelData[]
        {
            new LevelData("", @"Content/Levels/Open", 10, 2, 1),
            new LevelData("", @"Content/Levels/Open", 15, 3, 1),
            new LevelData("", @"Content/Levels/Open", 20, 4, 2),
            new LevelData("", @"Content/Levels/Open", 25, 6, 2),
            new LevelData("", @"Content/Levels/Open", 30, 7, 2),
            new LevelData("", @"Content/Levels/Block", 35, 9, 3),
            new LevelData("", @"Content/Levels/Block", 40, 10, 3),
            new LevelData("", @"Content/Levels/Block", 45, 12, 3),
            new LevelData("", @"Content/Levels/Block", 50, 14, 4),
            new LevelData("", @"Content/Levels/Block", 55, 16, 4),
        };

        public static int playerIndex;
        public static PlayerIndex pIndex;
        public static bool controlConnected;

        /// <summary>
        /// Back to what a new game starts from; the chosen player stays.
        /// </summary>
        public static void ResetVariables()
        {
            levelNumber = 1;
        }
    }
}
