/*
 * Two serializable color correction modes, Simple at 0 and Advanced at 1.
 */
using System;

[System.Serializable]
public enum ColorCorrectionMode
{
    Simple = 0,
    Advanced = 1,
}
