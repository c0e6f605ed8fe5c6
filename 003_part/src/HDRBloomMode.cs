using System;

/// <summary>
/// HDR bloom setting: Auto, On and Off, valued 0 to 2.
/// </summary>
[System.Serializable]
public enum HDRBloomMode {
	Auto = 0,
	On = 1,
	Off = 2,
}
