using UnityEngine;

/// <summary>
/// The win screen's reward popup back button ("6e4 - RewardBackButtonBKG"): a touch closes the
/// popup and goes on to the next reward.
/// </summary>
public class RewardBackButton : MonoBehaviour {

	void RewardBackButtonPressed ()
	{
		GameObject.Find("LevelEndedScene").GetComponent<EndLevelScreenManager>().RewardScreenBackButtonPressed();
	}
}
