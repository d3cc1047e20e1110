/// <summary>
/// Holds whether easy difficulty is chosen; Manager.Load reads it to pick the current level.
/// </summary>
public static class LevelDifficulty {

	public static bool easy;
}
