/*
 * Repeats the six names and values of ItemTipology, bandage through bottle.
 */
using System;

[Serializable]
public enum NeededNUO_Tipology
{
	bandage = 0,
	ribbon = 1,
	alcohol = 2,
	blade = 3,
	match = 4,
	bottle = 5,
}
