/*
 * Five edge detection methods; names show depth-normals, depth or luminance input.
 */
using System;

[System.Serializable]
public enum EdgeDetectMode
{
	TriangleDepthNormals = 0,
	RobertsCrossDepthNormals = 1,
	SobelDepth = 2,
	SobelDepthThin = 3,
	TriangleLuminance = 4,
}
