/*
 * Resolution levels valued 2, 3 and 4, where the largest is named Low.
 */
using System;

[System.Serializable]
public enum DofResolution {
	High = 2,
	Medium = 3,
	Low = 4,
}
