using UnityEngine;

/// <summary>
/// Switches a fight enemy between its physics ragdoll and the animator. Leaving the ragdoll starts
/// the get-up animation and blends the body parts from the ragdoll pose into it over
/// ragdollToMecanimBlendTime.
/// </summary>
public class RagdollHelper : MonoBehaviour
{
	public float ragdollToMecanimBlendTime = 0.5f;

	private enum RagdollState
	{
		animated,
		ragdolled,
		blendToAnim
	}
	private RagdollState state = RagdollState.animated;

	private Animator anim;
	private Rigidbody[] rigidBodies = new Rigidbody[0];
	private Transform[] bodyParts = new Transform[0];
	private Vector3[] storedPositions = new Vector3[0];
	private Quaternion[] storedRotations = new Quaternion[0];
	private float ragdollingEndTime;

	void Start()
	{
		anim = GetComponent<Animator>();
		rigidBodies = GetComponentsInChildren<Rigidbody>();
		bodyParts = GetComponentsInChildren<Transform>();
		storedPositions = new Vector3[bodyParts.Length];
		storedRotations = new Quaternion[bodyParts.Length];
		SetKinematic(true);
	}

	public bool ragdolled
	{
		get { return state != RagdollState.animated; }
		set
		{
			if (value)
			{
				if (state == RagdollState.animated)
				{
					SetKinematic(false);
					anim.enabled = false;
					state = RagdollState.ragdolled;
				}
			}
			else
			{
				if (state == RagdollState.ragdolled)
				{
					SetKinematic(true);
					ragdollingEndTime = Time.time;
					anim.enabled = true;
					state = RagdollState.blendToAnim;
					for (int i = 0; i < bodyParts.Length; i++)
					{
						storedPositions[i] = bodyParts[i].position;
						storedRotations[i] = bodyParts[i].rotation;
					}
					// Face up or face down decides the get-up animation.
					if (anim.GetBoneTransform(HumanBodyBones.Hips).forward.y > 0f)
						anim.SetTrigger("GetUpFromBack_Trigger");
					else
						anim.SetTrigger("GetUpFromBelly_Trigger");
				}
			}
		}
	}

	// The root body (index 0) belongs to the fight controller and is left alone.
	void SetKinematic(bool _kinematic)
	{
		for (int i = 1; i < rigidBodies.Length; i++)
		{
			rigidBodies[i].isKinematic = _kinematic;
			rigidBodies[i].useGravity = !_kinematic;
		}
	}

	void LateUpdate()
	{
		if (state == RagdollState.blendToAnim)
		{
			// 1 right after leaving the ragdoll, 0 when the animation has fully taken over.
			float ragdollBlendAmount = 1f - Mathf.Clamp01((Time.time - ragdollingEndTime) / ragdollToMecanimBlendTime);
			for (int i = 1; i < bodyParts.Length; i++)
			{
				bodyParts[i].position = Vector3.Lerp(bodyParts[i].position, storedPositions[i], ragdollBlendAmount);
				bodyParts[i].rotation = Quaternion.Slerp(bodyParts[i].rotation, storedRotations[i], ragdollBlendAmount);
			}
			if (ragdollBlendAmount == 0f)
				state = RagdollState.animated;
		}
	}
}
