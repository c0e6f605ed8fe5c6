using System;

/// <summary>
/// Weapon a shooting-mode enemy carries; it picks the strafe and standing animations.
/// </summary>
[Serializable]
public enum ShootingEnemy_WeaponKind
{
	Gun = 0,
	Shotgun = 1,
	Uzi = 2,
	GranadeThrower = 3,
}
