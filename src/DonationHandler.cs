using UnityEngine;

/// <summary>
/// Holds the purchased donation level and keeps it in the player prefs.
/// </summary>
public class DonationHandler
{
	private const string DONATION_LEVEL_KEY = "DonationLevel";

	public DonationLevel donationLevel { get; set; }

	public DonationHandler()
	{
		donationLevel = (DonationLevel)PlayerPrefs.GetInt(DONATION_LEVEL_KEY);
	}

	public void Save()
	{
		PlayerPrefs.SetInt(DONATION_LEVEL_KEY, (int)donationLevel);
		PlayerPrefs.Save();
	}
}
