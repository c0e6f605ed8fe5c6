/// <summary>
/// A weapon, at a level, that a mission asks for (ConfirmationScreensManager.missionsRequires).
/// </summary>
public enum RequiredWeaponKind
{
	Knife,
	GunLevel1, GunLevel2, GunLevel3,
	ShotgunLevel0, ShotgunLevel1, ShotgunLevel2, ShotgunLevel3,
	BrickLevel0, BrickLevel1, BrickLevel2, BrickLevel3,
	ElectricTrap0, ElectricTrap1, ElectricTrap2, ElectricTrap3,
	TeddyBear0, TeddyBear1, TeddyBear2, TeddyBear3,
	FireAxe0, FireAxe1, FireAxe2, FireAxe3,
	ExplosiveDistraction0, ExplosiveDistraction1, ExplosiveDistraction2, ExplosiveDistraction3,
	GunAmmo,
	ShotgunAmmo
}
