/*
 * Names six levels, with Level_1 stored as 0 up to Level_6 as 5.
 */
using System;

[Serializable]
public enum UO_Level
{
	Level_1 = 0,
	Level_2 = 1,
	Level_3 = 2,
	Level_4 = 3,
	Level_5 = 4,
	Level_6 = 5,
}
