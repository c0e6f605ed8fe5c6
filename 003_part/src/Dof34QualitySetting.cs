/*
 * Two depth-of-field quality choices numbered 1 and 2, with no zero member.
 */
using System;

[System.Serializable]
public enum Dof34QualitySetting {
	OnlyBackground = 1,
	BackgroundAndForeground = 2,
}
