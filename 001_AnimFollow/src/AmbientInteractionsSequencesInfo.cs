using UnityEngine;

/// <summary>
/// On each horde object: for every sequence of shootable objects, how many positions it has. Hitting
/// the last position in order opens the sequence's dead zone (WorldInteractionCotroller).
/// </summary>
public class AmbientInteractionsSequencesInfo : MonoBehaviour {
	public int[] sequencesInfo = new int[0];
}
