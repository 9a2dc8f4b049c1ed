/// <summary>
/// Stored as ints in player prefs and compared with &gt;=, so member order sets each level's rank.
/// </summary>
public enum DonationLevel
{
	NO_DONATION,
	LEVEL_1,
	LEVEL_2,
	LEVEL_3,
	LEVEL_4
}
