using UnityEngine;

/// <summary>
/// Weapon meshes in the player's hands ("GO_Weapons"), one per weapon id, and the aim state the
/// camera and the swipe rotation follow: aimModeEnabled while a gun aims (aimModeSide 1 = left
/// shoulder, 2 = right), aimModeKind ThrowWeapon while a throwable is in the hand.
/// </summary>
public class WeaponGameObjectReference : MonoBehaviour
{
	public enum AimModeKind
	{
		FireWeapon,
		ThrowWeapon
	}

	// Indexed by weapon id: 0 knife, 1 9mm gun, 2 shotgun, 3 brick, 4 plank, 5 pipe, 6 fire axe,
	// 7 distraction
	public GameObject[] weaponMeshes = new GameObject[0];
	public bool aimModeEnabled;
	public AimModeKind aimModeKind = AimModeKind.FireWeapon;
	public int aimModeSide = 2;
	// Meshes shown only during the knife kill and the plank stun animations
	public int animationOnlyWeaponID_Knife = 0;
	public int animationOnlyWeaponID_Plank = 4;
	// Range, fire rate, damage and fire retard of the gun, as sent by GunM9
	public float[] actualWeaponValues = new float[4];

	private int actualWeaponID = -1;

	public void HideAllWeapons()
	{
		for (int i = 0; i < weaponMeshes.Length; i++)
		{
			if (weaponMeshes[i])
				weaponMeshes[i].SetActive(false);
		}
	}

	public void ShowMeshWeapon(int _weaponID)
	{
		actualWeaponID = _weaponID;
		aimModeKind = (_weaponID == 1 || _weaponID == 2) ? AimModeKind.FireWeapon : AimModeKind.ThrowWeapon;
		ShowOnlyActualWeapon();
	}

	public void ShowOnlyActualWeapon()
	{
		HideAllWeapons();
		if (actualWeaponID >= 0 && actualWeaponID < weaponMeshes.Length && weaponMeshes[actualWeaponID])
			weaponMeshes[actualWeaponID].SetActive(true);
	}

	/// <summary>
	/// An animation that uses its own weapon shows that mesh alone; the end of the animation gives
	/// back the selected weapon.
	/// </summary>
	public void ManageMeshWeaponsForAnimationStart(int _weaponID)
	{
		HideAllWeapons();
		if (weaponMeshes[_weaponID])
			weaponMeshes[_weaponID].SetActive(true);
	}

	public void ManageMeshWeaponsForAnimationEnd()
	{
		ShowOnlyActualWeapon();
	}

	void SetAimModeFromGuns(bool _aimModeEnabled)
	{
		aimModeEnabled = _aimModeEnabled;
		if (_aimModeEnabled)
			aimModeKind = AimModeKind.FireWeapon;
	}

	void SetActualWeaponValues_GunM9(float[] _weaponValues)
	{
		actualWeaponValues = _weaponValues;
	}
}
