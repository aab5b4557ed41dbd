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
            new LevelData("", @"Content/Levels/Open", 15, 4, 1),
            new LevelData("", @"Content/Levels/Open", 20, 6, 2),
            new LevelData("", @"Content/Levels/Open", 25, 9, 2),
            new LevelData("", @"Content/Levels/Open", 30, 12, 2),
            new LevelData("", @"Content/Levels/Block", 35, 15, 3),
            new LevelData("", @"Content/Levels/Block", 40, 19, 3),
            new LevelData("", @"Content/Levels/Block", 45, 23, 3),
            new LevelData("", @"Content/Levels/Block", 50, 28, 4),
            new LevelData("", @"Content/Levels/Block", 55, 33, 4),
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
