using System;
using UnityEngine;

/// <summary>
/// A GUI image that switches between textures (e.g. the weapon swap icon), drawn at offset from
/// its anchor.
/// </summary>
[Serializable]
public class SwitchGUI
{
	public Texture texture;
	public Texture[] textures = new Texture[0];
	public Vector2 offset;
	private int textureIndex;

	/// <summary>
	/// Shows the next texture of the list, back to the first after the last.
	/// </summary>
	public void nextTexture()
	{
		textureIndex = (textureIndex + 1) % textures.Length;
		texture = textures[textureIndex];
	}
}
