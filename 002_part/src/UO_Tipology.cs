/*
 * Twelve kinds: medikit, food, painkiller and pill, each sized S, M and L.
 */
using System;

[Serializable]
public enum UO_Tipology
{
	medikit_S = 0,
	medikit_M = 1,
	medikit_L = 2,
	food_S = 3,
	food_M = 4,
	food_L = 5,
	painkiller_S = 6,
	painkiller_M = 7,
	painkiller_L = 8,
	pill_S = 9,
	pill_M = 10,
	pill_L = 11,
}
