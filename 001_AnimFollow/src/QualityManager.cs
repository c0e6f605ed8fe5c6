/*
 * Applies the player's graphics setting to the scene. This covers the Unity quality level, ambient
 * colour, shaders on tagged level materials, which of the ULTRA, HIGH and MEDIUM groups are
 * active, whether extra props carry rigidbodies, and directional-light shadows. Start gathers the
 * scene objects and material instances once and then calls SetQuality with the stored option.
 * SetQuality ends in RealTimeShadowEnabled, which reads the stored shadow option.
 */
using UnityEngine;
using System.Collections.Generic;

public class QualityManager : MonoBehaviour {

	private EndLevelController endLevelController;
	private PlayerInformation playerInformation;

	public Color lowQualityAmbientLight;
	public Color midQualityAmbientLight;
	public Color highQualityAmbientLight;

	/* Shader *********************/
	public Shader mobileVertexLitShader;
	public Shader diffuseShader;
	public Shader bumpedDiffuseShader;
	public Shader bumpedSpecularShader;
	public Shader reflectiveBumpedSpecularShader;
	public Shader mobileTransparentVertexColor;
	
	public GameObject[] levelStructuresArray = new GameObject[0];
	public GameObject[] levelObjectsArray = new GameObject[0];
	
	public List<Material> levelStructuresMaterialList = new List<Material>();
	public List<Material> levelObjectsMaterialList = new List<Material>();
	/******************************/

	private LevelLogicManager levelLogicManager;

	/* LIGHT *******************/
	public Light directionalLight;
	
	/// <summary>
	/// Written to the directional light once in Start, if a light with that name exists.
	/// </summary>
	private float shadowBias = 0.2f;
	private float shadowNormalBias = 0.1f;
	/***************************/

	private Transform[] physicalObjectsList = new Transform[0];

	private GameObject ultraDetail_GO;
	private GameObject highDetail_GO;
	private GameObject midDetail_GO;

	private GameObject additionalPhysics_GO;

	void Start () 
	{
		levelLogicManager = GetComponent<LevelLogicManager>();

		// In the scene named TitleScreen none of the lookups below run, the lists stay empty and
		// SetQuality is not called.
		if(Application.loadedLevelName != "TitleScreen")
		{
			playerInformation = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerInformation>();
			endLevelController = GetComponent<EndLevelController>();
			
			ultraDetail_GO = GameObject.Find("ULTRA");
			highDetail_GO = GameObject.Find("HIGH");
			midDetail_GO = GameObject.Find("MEDIUM");
			additionalPhysics_GO = GameObject.Find("AdditionalPhysics");
			
			if(additionalPhysics_GO)
			{
				// Transforms are stored rather than Rigidbodies, so each entry stays usable after
				// lower settings destroy its Rigidbody and higher ones add a new one.
				Rigidbody[] _physicalObjectsList = additionalPhysics_GO.GetComponentsInChildren<Rigidbody>();
				physicalObjectsList = new Transform[_physicalObjectsList.Length];
				for(int i=0; i<_physicalObjectsList.Length; i++)
				{
					physicalObjectsList[i] = _physicalObjectsList[i].GetComponent<Transform>();
				}
			}

			if(GameObject.Find("Directional light"))
			{
				directionalLight = GameObject.Find("Directional light").GetComponent<Light>();
				
				directionalLight.shadowBias = shadowBias;
				directionalLight.shadowNormalBias = shadowNormalBias;
			}

			if(GameObject.FindGameObjectWithTag("Level_StructureShader"))
			{
				levelStructuresArray = GameObject.FindGameObjectsWithTag("Level_StructureShader");
				for(int i=0; i<levelStructuresArray.Length; i++)
				{
					// Every material of every tagged renderer goes into one flat list; SetQuality
					// later changes shaders only through these lists.
					for(int j=0; j < levelStructuresArray[i].GetComponent<MeshRenderer>().materials.Length; j++)
					{
						levelStructuresMaterialList.Add(levelStructuresArray[i].GetComponent<MeshRenderer>().materials[j]);
					}
				}
			}

			if(GameObject.FindGameObjectWithTag("Level_ObjectShader"))
			{
				levelObjectsArray = GameObject.FindGameObjectsWithTag("Level_ObjectShader");
				for(int i=0; i<levelObjectsArray.Length; i++)
				{
					for(int j=0; j < levelObjectsArray[i].GetComponent<MeshRenderer>().materials.Length; j++)
					{
						levelObjectsMaterialList.Add(levelObjectsArray[i].GetComponent<MeshRenderer>().materials[j]);
					}
				}
			}
			// These lookups overwrite any shaders assigned in the Inspector.
			mobileVertexLitShader = Shader.Find("Mobile/VertexLit");
			diffuseShader = Shader.Find("Diffuse");
			bumpedDiffuseShader = Shader.Find("Bumped Diffuse");
			bumpedSpecularShader = Shader.Find("Bumped Specular");
			reflectiveBumpedSpecularShader = Shader.Find("Reflective/Bumped Specular");
			mobileTransparentVertexColor = Shader.Find("Mobile/Transparent/Vertex Color");

			SetQuality(playerInformation.optionQuality);
		}
	}

	/// <summary>
	/// Maps the option to tiers: above 3 gives level 4, exactly 3 gives level 3, 2 gives level 2,
	/// and anything up to 1, including 0 or a negative value, gives level 1. For example, 4 first
	/// runs the level 3 block, then the nested block raises it to level 4, switches to the high
	/// ambient colour and turns ULTRA on.
	/// </summary>
	public void SetQuality(int _quality)
	{
		if(_quality > 2)
		{
			QualitySettings.SetQualityLevel(3);
			RenderSettings.ambientLight = midQualityAmbientLight;
			
			for(int i=0; i<levelStructuresMaterialList.Count; i++)
			{
				// Materials already using the transparent vertex-colour shader keep it; the
				// objects list below has no such exception.
				if(levelStructuresMaterialList[i].shader != mobileTransparentVertexColor)
				{
					levelStructuresMaterialList[i].shader = bumpedDiffuseShader;
				}
			}
			for(int i=0; i<levelObjectsMaterialList.Count; i++)
			{
				levelObjectsMaterialList[i].shader = diffuseShader;
			}

			if(midDetail_GO)
			{
				midDetail_GO.SetActive(true);
			}
			if(highDetail_GO)
			{
				highDetail_GO.SetActive(true);
			}
			if(ultraDetail_GO)
			{
				ultraDetail_GO.SetActive(false);
			}

			for(int i=0; i<physicalObjectsList.Length; i++)
			{
				// The check stops repeated calls from adding a second Rigidbody; each new one gets
				// a mass of 20.
				if(!physicalObjectsList[i].GetComponent<Rigidbody>())
				{
					physicalObjectsList[i].gameObject.AddComponent<Rigidbody>();
					physicalObjectsList[i].GetComponent<Rigidbody>().mass = 20.0f;
				}
			}
			
			if(_quality > 3)
			{
				QualitySettings.SetQualityLevel(4);
				for(int i=0; i<levelStructuresMaterialList.Count; i++)
				{
					if(levelStructuresMaterialList[i].shader != mobileTransparentVertexColor)
					{
						levelStructuresMaterialList[i].shader = bumpedDiffuseShader;
					}
				}
				for(int i=0; i<levelObjectsMaterialList.Count; i++)
				{
					levelObjectsMaterialList[i].shader = diffuseShader;
				}

				RenderSettings.ambientLight = highQualityAmbientLight;

				if(ultraDetail_GO)
				{
					ultraDetail_GO.SetActive(true);
				}
			}
		}
		else if(_quality > 1)
		{
			// Medium tier: plain diffuse everywhere, only the MEDIUM group shown, and extra props
			// lose their rigidbodies.
			QualitySettings.SetQualityLevel(2);
			for(int i=0; i<levelStructuresMaterialList.Count; i++)
			{
				if(levelStructuresMaterialList[i].shader != mobileTransparentVertexColor)
				{
					levelStructuresMaterialList[i].shader = diffuseShader;
				}
			}
			for(int i=0; i<levelObjectsMaterialList.Count; i++)
			{
				levelObjectsMaterialList[i].shader = diffuseShader;
			}

			RenderSettings.ambientLight = midQualityAmbientLight;

			if(highDetail_GO)
			{
				highDetail_GO.SetActive(false);
			}
			if(midDetail_GO)
			{
				midDetail_GO.SetActive(true);
			}
			if(ultraDetail_GO)
			{
				ultraDetail_GO.SetActive(false);
			}

			for(int i=0; i<physicalObjectsList.Length; i++)
			{
				if(physicalObjectsList[i].GetComponent<Rigidbody>())
				{
					// Destroy removes the component at the end of the frame, and the cached
					// Transform stays valid for a later switch back.
					Destroy(physicalObjectsList[i].GetComponent<Rigidbody>());
				}
			}
		}
		else
		{
			// Lowest tier: mobile vertex-lit shaders, with all three detail groups hidden.
			QualitySettings.SetQualityLevel(1);
			for(int i=0; i<levelStructuresMaterialList.Count; i++)
			{
				if(levelStructuresMaterialList[i].shader != mobileTransparentVertexColor)
				{
					levelStructuresMaterialList[i].shader = mobileVertexLitShader;
				}
			}
			for(int i=0; i<levelObjectsMaterialList.Count; i++)
			{
				levelObjectsMaterialList[i].shader = mobileVertexLitShader;
			}

			RenderSettings.ambientLight = lowQualityAmbientLight;

			if(highDetail_GO)
			{
				highDetail_GO.SetActive(false);
			}
			if(midDetail_GO)
			{
				midDetail_GO.SetActive(false);
			}
			if(ultraDetail_GO)
			{
				ultraDetail_GO.SetActive(false);
			}

			for(int i=0; i<physicalObjectsList.Length; i++)
			{
				if(physicalObjectsList[i].GetComponent<Rigidbody>())
				{
					Destroy(physicalObjectsList[i].GetComponent<Rigidbody>());
				}
			}
		}

		// Runs for every tier, so the shadow setting is applied again whenever quality changes.
		RealTimeShadowEnabled(playerInformation.optionShadowEnabled);
	}

	/// <summary>
	/// Does nothing without a directional light. Enabling uses hard shadows drawn up to 1000 units
	/// on sniper levels and 40 elsewhere; disabling turns them off and sets the distance to 40.
	/// </summary>
	public void RealTimeShadowEnabled(bool _enabled)
	{
		if(_enabled)
		{
			if(directionalLight)
			{
				if(levelLogicManager.isSniperLevel)
				{
					//HARD SHADOWS
					directionalLight.shadows = LightShadows.Hard;
					QualitySettings.shadowDistance = 1000.0f;
				}
				else
				{
					//HARD SHADOWS
					directionalLight.shadows = LightShadows.Hard;
					QualitySettings.shadowDistance = 40.0f;
				}
			}
		}
		else
		{
			if(directionalLight)
			{
				directionalLight.shadows = LightShadows.None;
				QualitySettings.shadowDistance = 40.0f;
			}
		}
	}
}
