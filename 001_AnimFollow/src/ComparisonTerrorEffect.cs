/*
 * After a configurable delay, swaps the shader of the object's first renderer material for a
 * diffuse one; the enum chooses whether a SkinnedMeshRenderer or a plain MeshRenderer is used.
 */
using UnityEngine;
using System.Collections;

public class ComparisonTerrorEffect : MonoBehaviour {

	public enum TerrorObjectType { human_OBJ, object_OBJ };
	public TerrorObjectType objKind;
	public float waitTimeForReturnNormal;
	public Shader diffuseShader;

	
	// Use this for initialization
	void Start () {
		if(objKind == TerrorObjectType.human_OBJ)
		{
			// Kind 0 selects the skinned renderer in the coroutine and any other value selects the
			// mesh renderer.
			StartCoroutine(ChangeToNormalShader(0));
		}else{
			StartCoroutine(ChangeToNormalShader(1));
		}
	}

	IEnumerator ChangeToNormalShader(int _kind)
	{
		yield return new WaitForSeconds(waitTimeForReturnNormal);
		
		if(_kind == 0){
			SkinnedMeshRenderer skinMeshRend = (SkinnedMeshRenderer) GetComponent(typeof(SkinnedMeshRenderer));
			skinMeshRend.materials[0].shader = diffuseShader;
		}else{
			MeshRenderer meshRenderer = (MeshRenderer) GetComponent(typeof(MeshRenderer));
			meshRenderer.materials[0].shader = diffuseShader;
		}
	}
	
}
