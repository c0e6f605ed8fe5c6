/*
 * Names four bullet kinds, numbered explicitly from 0 to 3.
 */
using System;

[Serializable]
public enum BulletKind
{
	normal = 0,
	perforating = 1,
	explosive = 2,
	poisoned = 3,
}
