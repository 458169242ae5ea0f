/// <summary>
/// Holds fixed identifier strings for the game's leaderboards and achievements and has no
/// behaviour. The static class declares five leaderboard ids and eight achievement ids as
/// constants. The nested AchievementsNames class gives a readable name for each of those eight
/// achievements. Each achievement id has a counterpart there with the same member name plus a Name
/// suffix. The ids use underscores and the names use spaces.
/// </summary>
public static class GameCenter
{
    public class AchievementsNames
    {
        public const string Blocks1000BrokeName = "1000 Blocks Broken";
        public const string Blocks100BrokeName = "100 Blocks Broken";
        public const string Crystals200CollectedName = "200 Crystals Collected";
        public const string USTowersCompletedName = "US Towers Completed";
        public const string WorldTowersCompletedName = "World Towers Completed";
        public const string CrystalTowersCompletedName = "Crystal Towers Completed";
        public const string ManualFreezeUseName = "Manual Freeze Use";
        public const string AllLevelsCompletedName = "All Levels Completed";
    }

    // LeaderBoards
    public const string HighestScore = "CrystalTowerLeaderboard";
    public const string LivesCollected = "LivesLeaderBoard";
    public const string CrystalsCollected = "CrystalsCollectedLeaderBoard";
    public const string BlueBlocksBroken = "BlueBlocksBrokenLeaderBoard";
    public const string RedBlocksBroken = "RedBlocksBrokenLeaderBoard";

    // Achievements
    public const string Blocks1000Broke = "1000_Blocks_Broke";
    public const string Blocks100Broke = "100_Blocks_Broke";
    public const string Crystals200Collected = "200_Crystals_Collected";
    public const string USTowersCompleted = "US_Towers_Completed";
    public const string WorldTowersCompleted = "World_Towers_Completed";
    public const string CrystalTowersCompleted = "Crystal_Towers_Completed";
    public const string ManualFreezeUse = "Manual_Freeze_Use";
    public const string AllLevelsCompleted = "All_Levels_Completed";
}
