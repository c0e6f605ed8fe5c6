using UnityEngine;

/// <summary>
/// Pulses the outline width of one material while the object's WorldInteractionObjectManager is
/// unused. Once it is used, the original shader is put back.
/// </summary>
public class SniperAmbientOutlinedObjects : MonoBehaviour 
{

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

	private float minRim = 0.001f;
	private float maxRim = 0.01f;
	private float rimSpeed = 0.002f;
	private int rimDirection = 1;
	private float rimWaitTime = 2.0f;
	private int rimTimesToRepeat = 2;


	// Use this for initialization
	void Start () 
	{
		worldInteractionObjectManager = this.GetComponent<WorldInteractionObjectManager>();

		// The original shader is stored here because it is the only way to restore the material
		// after the object is used.
		usedShader = _meshRenderer.materials[materialID].shader; //Geting the current Shader

		//Replace it for flasher shader
		_meshRenderer.materials[materialID].shader = usableShader; 

		//Set Outline Color
		_meshRenderer.materials[materialID].SetColor("_OutlineColor", outLineColor);

		//Set Outline pixels
		_meshRenderer.materials[materialID].SetFloat("_Outline", minRim);
	}

	void Update()
	{
		// Needs a WorldInteractionObjectManager on the same GameObject, fetched in Start.
		if (!worldInteractionObjectManager.wasUsed)
		{
			rimTimer = rimTimer + Time.deltaTime;

			// After rimWaitTime seconds it pulses until rimTimesToRepeat cycles are counted. Then
			// the timer and counter restart, so the bursts repeat with a 2 second pause.
			if(rimTimer > rimWaitTime)
			{
				if(rimCounter < rimTimesToRepeat)
				{
					RimUpdate();
				}

				else
				{
					rimTimer = 0.0f;
					rimCounter = 0;
				}
			}
		}
		else
		{
			// The check avoids reassigning the shader on every frame after use.
			if(_meshRenderer.materials[materialID].shader != usedShader)
			{
				_meshRenderer.materials[materialID].shader = usedShader;	
			}
		}
	}

	void RimUpdate()
	{
		if(rimDirection == 1)
		{
			if(currentRim < maxRim)
			{
				RimChange(1);
			}
			
			else
			{
				rimCounter++;
				rimDirection = 0;
			}
		}
		
		else if(rimDirection == 0)
		{
			if(currentRim > minRim)
			{
				RimChange(0);
			}
			
			else
			{
				rimDirection = 1;
			}
		}
	}

	void RimChange(int _direction)
	{
		// The width only changes while the flasher shader is on the material. After the restore,
		// nothing is written.
		if(_meshRenderer.materials[materialID].shader == usableShader)
		{
			if(_direction == 1)
			{
				currentRim = currentRim + rimSpeed * Time.deltaTime;
				_meshRenderer.materials[materialID].SetFloat("_Outline", currentRim);
			}

			else if(_direction == 0)
			{
				currentRim = currentRim - rimSpeed * Time.deltaTime;
				_meshRenderer.materials[materialID].SetFloat("_Outline", currentRim);
			}
		}
	}
}
