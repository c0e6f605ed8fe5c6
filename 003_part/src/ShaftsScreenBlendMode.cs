/*
 * Two blend modes for shafts, Screen at 0 and Add at 1.
 */
using System;

[System.Serializable]
public enum ShaftsScreenBlendMode {
	Screen = 0,
	Add = 1,
}
