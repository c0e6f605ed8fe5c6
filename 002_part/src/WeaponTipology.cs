/*
 * Names four weapon kinds, knife through ammo, numbered 0 to 3.
 */
using System;

[Serializable]
public enum WeaponTipology
{
	knife = 0,
	fireWeapon = 1,
	meleeWeapon = 2,
	ammo = 3,
}
