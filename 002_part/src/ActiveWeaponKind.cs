/*
 * Names the three kinds of weapon that can be the active one.
 */
using System;

[Serializable]
internal enum ActiveWeaponKind
{
	GunM9,
	Shotgun,
	WeaponThrow,
}
