/*
 * Names six item kinds, bandage through bottle, numbered 0 to 5.
 */
using System;

[Serializable]
public enum ItemTipology
{
	bandage = 0,
	ribbon = 1,
	alcohol = 2,
	blade = 3,
	match = 4,
	bottle = 5,
}
