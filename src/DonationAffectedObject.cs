using UnityEngine;

/// <summary>
/// Object shown only from a donation level up.
/// </summary>
public class DonationAffectedObject : MonoBehaviour
{
	public DonationLevel level;

	public void Initialize(DonationHandler pHandler)
	{
		gameObject.SetActive(pHandler.donationLevel >= level);
	}
}
