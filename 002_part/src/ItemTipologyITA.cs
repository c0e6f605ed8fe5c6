/*
 * Mirrors ItemTipology value for value, using Italian names for the items.
 */
using System;

[Serializable]
public enum ItemTipologyITA
{
	bende = 0,
	nastro = 1,
	alcohol = 2,
	lame = 3,
	fiammiferi = 4,
	bottiglie = 5,
}
