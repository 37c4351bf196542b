/// <summary>
/// Play Games saved games.
/// </summary>
public static class GSConfig
{
	/// <summary>Opens the saved-games list; the player's pick comes back through GPGManager's events.</summary>
	public static void ShowSavedGames()
	{
		PlayGameServices.showSnapshotList(5, "Saved games", false, false);
	}
}
