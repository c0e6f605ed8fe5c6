/*
 * Plays a timed head-loss sequence on the player while enableEffect is set, driven each LateUpdate
 * by two timers. On activation two materials of the hidden player mesh turn transparent and an
 * Animator bool is raised. Every bloodSplashWaitTime seconds blood spawns and the bool drops. Once
 * effectDuration passes, a ragdoll copy takes the player's pose, the player is hidden through
 * PlayerVisibilityManager, and MadnessEffectManager takes over. The tagged mesh needs at least
 * twelve materials.
 */
using UnityEngine;

public class MadnessEffect_HeadGone : MonoBehaviour {
	
	[HideInInspector]
	public bool enableEffect;
	private float effectTimer;
	public float effectDuration;

	[HideInInspector]
	public SkinnedMeshRenderer playerMesh;
	[HideInInspector]
	public Transform player;

	[HideInInspector]
	public Shader mobileDiffuseShader;
	public Shader transparentShader;

	public float particleSpawnHeight;

	private float bloodTimer;
	public float bloodSplashWaitTime = 0.6f;
	public GameObject bloodSpark;
	public ParticleEmitter bloodParticle;

	private PlayerVisibilityManager playerVisibilityManager;
	private MadnessEffectManager madnessEffectManager;
	private Animator playerAnim;

	void Start () 
	{
		player = GameObject.FindGameObjectWithTag("Player").transform;
		playerAnim = player.GetComponent<Animator>();

		playerMesh = GameObject.FindGameObjectWithTag("PlayerMesh_Hidden").GetComponent<SkinnedMeshRenderer>();

		// The shader read here is the opaque reference; LateUpdate compares against it to tell
		// whether materials 8 and 11 are currently swapped.
		mobileDiffuseShader = playerMesh.materials[8].shader;

		// SET PLAYER VISIBILITY MANAGER
		playerVisibilityManager = GetComponent<PlayerVisibilityManager>();
		madnessEffectManager = GetComponent<MadnessEffectManager>();
	}
	
	void LateUpdate () 
	{
		if(enableEffect)
		{
			// SE PLAYER CAP MATERIAL E' ANCORA OPACO
			if(playerMesh.materials[8].shader == mobileDiffuseShader)
			{
				// Runs only on the first frame of an activation, because after the swap the shader
				// no longer matches the cached one.
				playerMesh.materials[8].shader = transparentShader;
				playerMesh.materials[11].shader = transparentShader;

				playerAnim.SetBool("Madness_HeadGone", true);
			}

			// CALCOLO TEMPO DELLO SPLASH
			bloodTimer += Time.deltaTime;
			// With the default 0.6 s and 60 fps frames of about 0.0167 s, the splash fires on
			// roughly the 37th frame, and then the timer restarts.
			if(bloodTimer > bloodSplashWaitTime)
			{
				EnableBlood();

				bloodTimer = 0.0f;

				playerAnim.SetBool("Madness_HeadGone", false);
			}

			// CALCOLO TEMPO EFFETTO MADNESS
			effectTimer += Time.deltaTime;
			if(effectTimer > effectDuration)
			{
				madnessEffectManager.danielRagdoll = Instantiate(madnessEffectManager.danielRagdollSource, player.position, player.rotation) as GameObject;
				// Poses the new ragdoll in the player's current stance before the player is
				// hidden.
				CopyTransformsRecurse(player, madnessEffectManager.danielRagdoll);

				playerVisibilityManager.MakePlayerInvisible();
				madnessEffectManager.EnableBackToReality();
				
				effectTimer = 0.0f;
				// Clearing the flag makes the next LateUpdate restore the opaque shaders.
				enableEffect = false;
			}
		}
		else
		{
			if(playerMesh.materials[8].shader != mobileDiffuseShader)
			{
				playerMesh.materials[8].shader = mobileDiffuseShader;
				playerMesh.materials[11].shader = mobileDiffuseShader;
			}
		}
	}
	
	void EnableBlood()
	{
		GameObject _bloodSplashGO = Instantiate(bloodParticle.gameObject, player.position + (Vector3.up * particleSpawnHeight), Quaternion.FromToRotation(Vector3.up, player.forward)) as GameObject;
		bloodParticle.transform.position = player.position + (Vector3.up * particleSpawnHeight);
		bloodParticle.transform.rotation = Quaternion.FromToRotation(Vector3.up, player.forward);
		bloodParticle.emit = true;
		bloodParticle.Emit();
		
		Instantiate(bloodSpark, player.position + (Vector3.up * particleSpawnHeight), Quaternion.FromToRotation(Vector3.up, player.forward));
	}

	/// <summary>
	/// Copies world position, rotation and local scale, then pairs each of dst's children with a
	/// same-named direct child of src; a child without a match keeps its prefab pose, and so does
	/// its whole subtree.
	/// </summary>
	void CopyTransformsRecurse(Transform src, GameObject dst) 
	{
		dst.transform.position = src.position;
		dst.transform.rotation = src.rotation;
		dst.transform.localScale = src.localScale;
	
		foreach(Transform child in dst.transform) 
		{
			Transform curSrc = src.Find(child.name);
			if(curSrc) 
			{
				CopyTransformsRecurse(curSrc, child.gameObject);
			}
		}
	}
}
