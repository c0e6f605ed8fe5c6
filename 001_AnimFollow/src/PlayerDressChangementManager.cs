/*
 * Switches the player's look between normal and disguise by swapping textures on the hidden mesh's
 * jacket and lights materials and by toggling the cap renderer and the backpack shader.
 * PlayerChangeDress also flips enemy sight. Awake caches materials 4, 5 and 9 and the backpack's
 * original shader, which ResetPlayerDress later restores.
 */
using UnityEngine;

public class PlayerDressChangementManager : MonoBehaviour {
	
	/// <summary>
	/// Index 0 feeds the jacket material and index 1 the lights material, in both arrays.
	/// </summary>
	public Texture[] normalDressTextureList = new Texture[2];
	public Texture[] disguiseDressTextureList = new Texture[2];
	public bool playerHasChangedDress;

	public Shader transparentDiffuseShader;
	private Shader diffuseShader;
	
	private MeshRenderer capMeshRenderer;
	
	private GameObject playerMesh;
	
	private Material jacketMaterial;
	private Material lightsMaterial;
	private Material backPackMaterial;

	public PlayerEnemySight_Optim playerEnemySight_Optim_ABS;
	
	void Awake () 
	{
		capMeshRenderer = GameObject.Find("Cappello").GetComponent<MeshRenderer>();
		playerMesh = GameObject.FindWithTag("PlayerMesh_Hidden");
		jacketMaterial = playerMesh.GetComponent<SkinnedMeshRenderer>().materials[5];
		lightsMaterial = playerMesh.GetComponent<SkinnedMeshRenderer>().materials[4];
		backPackMaterial = playerMesh.GetComponent<SkinnedMeshRenderer>().materials[9];
		
		capMeshRenderer.enabled = false;
		
		jacketMaterial.mainTexture = normalDressTextureList[0];
		lightsMaterial.mainTexture = normalDressTextureList[1];

		// Captured before the swap below so that ResetPlayerDress can bring the backpack back to
		// it.
		diffuseShader = backPackMaterial.shader;
		
		backPackMaterial.shader = transparentDiffuseShader;
	}
	
	void SetEnemyPlayerDress()
	{
		capMeshRenderer.enabled = true;
		jacketMaterial.mainTexture = disguiseDressTextureList[0];
		lightsMaterial.mainTexture = disguiseDressTextureList[1];
		
		backPackMaterial.shader = transparentDiffuseShader;
		
	}

	void ResetPlayerDress()
	{
		capMeshRenderer.enabled = false;
		jacketMaterial.mainTexture = normalDressTextureList[0];
		lightsMaterial.mainTexture = normalDressTextureList[1];
		
		backPackMaterial.shader = diffuseShader;
	}

	/// <summary>
	/// Passing true disguises the player and turns enemy sight off. False restores the normal dress
	/// and turns sight back on. The sight component is optional.
	/// </summary>
	public void PlayerChangeDress(bool _changedDress)
	{
		playerHasChangedDress = _changedDress;
		if(_changedDress)
		{
			SetEnemyPlayerDress();
			if(playerEnemySight_Optim_ABS)
			{
				playerEnemySight_Optim_ABS.enableEnemySight = false;
			}
		}
		else
		{
			ResetPlayerDress();
			if(playerEnemySight_Optim_ABS)
			{
				playerEnemySight_Optim_ABS.enableEnemySight = true;
			}
		}
	}
}
