/*
 * Two bloom blend choices, Screen at 0 and Add at 1.
 */
using System;

[System.Serializable]
public enum BloomScreenBlendMode {
	Screen = 0,
	Add = 1
}
