/*
 * Bit flags; BackgroundAndForeground is Background OR Foreground, so 1 | 2 = 3.
 */
using System;

[System.Serializable]
public enum BokehDestination {
	Background = 1, // (1<<0),
	Foreground = 2, // (1<<1),
	BackgroundAndForeground = 3, // (1<<0) | (1<<1),
}
