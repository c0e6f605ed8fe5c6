using UnityEngine;

/// <summary>
/// Swaps one material to the flasher shader with a fixed outline width of 0.003 in Start.
/// </summary>
public class SniperAmbientRimFlasher : MonoBehaviour {


	//COMPONENTS THATS NEEDED:Pick Bodys or Wells where a flasher will be modified in the inspector, make sure its using the fliker shader,
	//the shader must have an Outline Color(_OutlineColor) and an outline width(_Outline)


	public MeshRenderer _meshRenderer;

	private float currentRim;
	//The wait time before flash starts.
	private float rimTimer;
	//Counter to avoid infnity change.
	private int rimCounter;
	//the object detector.
	private WorldInteractionObjectManager worldInteractionObjectManager;

	//The original shader of the material
	private Shader usedShader;

	public Shader usableShader;
	public int materialID;
	//The color of the material shader, you can always add this color on the shader.
	public Color outLineColor;

	private float minRim = 0.5f;
	private float maxRim = 8f;
	private float rimSpeed = 80f;
	private int rimDirection = 1;
	private float rimWaitTime = 2.0f;
	private int rimTimesToRepeat = 2;

	private float outlineValue = 0.003f;

	// Use this for initialization
	void Start () 
	{
		worldInteractionObjectManager = this.GetComponent<WorldInteractionObjectManager>();
		
		usedShader = _meshRenderer.materials[materialID].shader; //Geting the current Shader
		
		//Replace it for flasher shader
		_meshRenderer.materials[materialID].shader = usableShader; 
		
		//Set Outline Color
		_meshRenderer.materials[materialID].SetColor("_OutlineColor", outLineColor);
		
		//Set Outline pixels
		_meshRenderer.materials[materialID].SetFloat("_Outline", outlineValue);
	}
	
	/// <summary>
	/// Called by WorldInteractionObjectManager on the first hit, right or wrong, to drop the
	/// outline. It must run after Start, because usedShader is only set there.
	/// </summary>
	public void SetNotUsableObjectShader()
	{
		_meshRenderer.materials[materialID].shader = usedShader;

	}

}
