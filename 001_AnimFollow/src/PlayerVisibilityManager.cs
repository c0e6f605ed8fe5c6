/*
 * Hides and shows the player as a unit: the body mesh, the cap (only while disguised) and the
 * weapons, plus gravity, the capsule collider and touch movement for full invisibility. Start
 * looks up every reference by tag or name, registers itself on DonePlayerHealth and takes a
 * snapshot of the equipped weapon IDs. playerIsVisible records the latest state.
 */
using UnityEngine;

public class PlayerVisibilityManager : MonoBehaviour {
	
	public GameObject player;
	public SkinnedMeshRenderer playerMesh;
	public MeshRenderer playerCapMesh;
	public CapsuleCollider playerCapsuleCollider;
	public Rigidbody playerRigidBody;
	public WeaponGameObjectReference weaponGameObjectReference;

	public int activeMeleeWeapon;
	public int activeFireWeapon;
	private SwipeRotation swipeRotation;
	private DonePlayerHealth donePlayerHealth;
	private ButtonSelectionManager weaponsButtonManager;

	private CharacterEquipmentCheck characterEquipmentCheck;
	
	[HideInInspector]
	public bool playerIsVisible = true;
	private PlayerDressChangementManager playerDressChangementManager;

	
	void Start () 
	{
		player = GameObject.FindGameObjectWithTag("Player");
		swipeRotation = player.GetComponent<SwipeRotation>();
		donePlayerHealth = player.GetComponent<DonePlayerHealth>();
		donePlayerHealth.playerVisibilityManager_ABS = this;
		playerDressChangementManager = player.GetComponent<PlayerDressChangementManager>();

		playerMesh = GameObject.FindGameObjectWithTag("PlayerMesh_Hidden").GetComponent<SkinnedMeshRenderer>();
		playerCapMesh = GameObject.Find("Cappello").GetComponent<MeshRenderer>();
		
		playerCapsuleCollider = player.GetComponent<CapsuleCollider>();
		playerRigidBody = player.GetComponent<Rigidbody>();

		weaponGameObjectReference = GameObject.Find("GO_Weapons").GetComponent<WeaponGameObjectReference>();

		weaponsButtonManager = GameObject.Find("SelectWeaponButtonManager").GetComponent<ButtonSelectionManager>();
		
		characterEquipmentCheck = GameObject.FindGameObjectWithTag("MenuEquipmentPage").GetComponent<CharacterEquipmentCheck>();
		// Called last, after the equipment check is found; the IDs are copied once here and not
		// refreshed later.
		SetActiveEquippedweapons();
	}

	public void MakePlayerInvisible()
	{
		weaponsButtonManager.ForceToFireWeaponMode(false);
		
		playerMesh.enabled = false;
		// With gravity off and the collider disabled, the body neither falls nor collides while it
		// cannot be seen.
		playerRigidBody.useGravity = false;
		playerCapsuleCollider.enabled = false;
		// The cap is shown only with the disguise, so it is touched only then.
		if(playerDressChangementManager.playerHasChangedDress)
		{
			playerCapMesh.enabled = false;
		}

		weaponGameObjectReference.HideAllWeapons();
		swipeRotation.TouchToMoveDisabled(true);
		playerIsVisible = false;
	}

	/// <summary>
	/// Reverses MakePlayerInvisible step by step, except that it makes no call on the weapon
	/// buttons.
	/// </summary>
	public void MakePlayerVisible()
	{
		playerMesh.enabled = true;
		playerRigidBody.useGravity = true;
		playerCapsuleCollider.enabled = true;
		if(playerDressChangementManager.playerHasChangedDress)
		{
			playerCapMesh.enabled = true;
		}
		
		
		weaponGameObjectReference.ShowOnlyActualWeapon();
		swipeRotation.TouchToMoveDisabled(false);
		playerIsVisible = true;
	}

	void SetActiveEquippedweapons()
	{
		activeFireWeapon = characterEquipmentCheck.fireWeaponIDWeaponEquipped;
		activeMeleeWeapon = characterEquipmentCheck.meleeIDWeaponEquipped;
	}

	/// <summary>
	/// Visual-only variant: gravity, collider and touch movement stay as they are, so the hidden
	/// player can still move and collide.
	/// </summary>
	public void HidePlayerMeshes(bool _hide)
	{
		if(_hide)
		{
			weaponsButtonManager.ForceToFireWeaponMode(false);
			playerMesh.enabled = false;
			if(playerDressChangementManager.playerHasChangedDress)
			{
				playerCapMesh.enabled = false;
			}
			weaponGameObjectReference.HideAllWeapons();
			playerIsVisible = false;
		}
		else
		{
			playerMesh.enabled = true;
			if(playerDressChangementManager.playerHasChangedDress)
			{
				playerCapMesh.enabled = true;
			}
			weaponGameObjectReference.ShowOnlyActualWeapon();
			playerIsVisible = true;
		}
	}
}
