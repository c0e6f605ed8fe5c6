/*
 * Three sun shaft resolution levels, numbered 0 for Low to 2 for High.
 */
using System;

[System.Serializable]
public enum SunShaftsResolution    {
	Low = 0,
	Normal = 1,
	High = 2,
}
