using UnityEngine;

/// <summary>
/// Companion of FallController on guards: while the guard is a ragdoll it keeps the ragdoll pose,
/// and when FallController gives the body back to the animator it blends the body parts from that
/// pose into the stand-up animation over ragdollToMecanimBlendTime.
/// </summary>
public class FallRagdollHelper : MonoBehaviour
{
	public float ragdollToMecanimBlendTime = 0.5f;

	private FallController fallController;
	private Transform[] bodyParts = new Transform[0];
	private Vector3[] storedPositions = new Vector3[0];
	private Quaternion[] storedRotations = new Quaternion[0];
	private bool wasRagdolled;
	private bool blending;
	private float ragdollingEndTime;

	void Start()
	{
		fallController = GetComponent<FallController>();
		bodyParts = GetComponentsInChildren<Transform>();
		storedPositions = new Vector3[bodyParts.Length];
		storedRotations = new Quaternion[bodyParts.Length];
	}

	void LateUpdate()
	{
		bool isRagdolled = fallController.state == FallController.RagdollState.ragdolled;
		if (isRagdolled)
		{
			for (int i = 0; i < bodyParts.Length; i++)
			{
				storedPositions[i] = bodyParts[i].position;
				storedRotations[i] = bodyParts[i].rotation;
			}
		}
		else if (wasRagdolled)
		{
			blending = true;
			ragdollingEndTime = Time.time;
		}
		wasRagdolled = isRagdolled;

		if (blending)
		{
			float ragdollBlendAmount = 1f - Mathf.Clamp01((Time.time - ragdollingEndTime) / ragdollToMecanimBlendTime);
			for (int i = 1; i < bodyParts.Length; i++)
			{
				bodyParts[i].position = Vector3.Lerp(bodyParts[i].position, storedPositions[i], ragdollBlendAmount);
				bodyParts[i].rotation = Quaternion.Slerp(bodyParts[i].rotation, storedRotations[i], ragdollBlendAmount);
			}
			if (ragdollBlendAmount == 0f)
				blending = false;
		}
	}
}
