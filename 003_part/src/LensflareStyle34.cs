/*
 * Three lens flare styles, Ghosting, Anamorphic and Combined, valued 0 to 2.
 */
using System;

[System.Serializable]
public enum LensflareStyle34{
	Ghosting = 0,
	Anamorphic = 1,
	Combined = 2,
}
