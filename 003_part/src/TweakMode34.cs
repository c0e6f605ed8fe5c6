/*
 * Two tweak modes, Basic at 0 and Complex at 1, both serializable.
 */
using System;

[System.Serializable]
public enum TweakMode34 {
	Basic = 0,
	Complex = 1,
}
