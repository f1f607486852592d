/// <summary>
/// Holds compile-time string constants for five achievement identifiers and one leaderboard
/// identifier, so callers use constant names rather than literals. Being const, the values are
/// copied into calling code when it is compiled.
/// </summary>
public static class GPGSIds {
    public const string achievement_legendary_finder = "ACHIEVEMENT_ID_LEGENDARY_FINDER"; // GPGS_ACHIEVEMENT_LEGENDARY_FINDER
    public const string leaderboard_farm_level = "LEADERBOARD_ID_FARM_LEVEL"; // GPGS_LEADERBOARD_FARM_LEVEL
    public const string achievement_hyper_tap = "ACHIEVEMENT_ID_HYPER_TAP"; // GPGS_ACHIEVEMENT_HYPER_TAP
    public const string achievement_full_house = "ACHIEVEMENT_ID_FULL_HOUSE"; // GPGS_ACHIEVEMENT_FULL_HOUSE
    public const string achievement_super_slime = "ACHIEVEMENT_ID_SUPER_SLIME"; // GPGS_ACHIEVEMENT_SUPER_SLIME
    public const string achievement_greedy = "ACHIEVEMENT_ID_GREEDY"; // GPGS_ACHIEVEMENT_GREEDY
}
