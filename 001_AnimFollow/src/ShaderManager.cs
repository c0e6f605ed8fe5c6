using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the "PlayerSphereCollider" object: keeps the default radius of the player's hearing sphere and
/// runs the three brain chips (ChipLevelSaveState.chipInformation 0, 1, 2): wall vision (guards
/// drawn with wallVisionShader), brain selection (guards and cameras can be touched) and the
/// guards' field of view lines. Each chip works for its effectDuration and is then recharging for
/// waitTimeToRecharge; each use spends one of the level's chips (PlayerLevelManager).
/// </summary>
public class ShaderManager : MonoBehaviour
{
	public float defaultSphereColliderRadius;
	public Shader wallVisionShader;

	private const int wallVisionChip = 0;
	private const int brainSelectionChip = 1;
	private const int enemyFieldOfViewChip = 2;

	private SphereCollider sphereCollider;
	private float lastDefaultSphereColliderRadius;
	private PlayerEnemySight_Optim playerEnemySight_Optim;
	private TouchLogic touchLogic;
	private EndLevelController endLevelController;
	private ChipLevelSaveState chipLevelSaveState;
	private PlayerLevelManager playerLevelManager;
	private bool[] chipEffectActive = new bool[3];
	private Dictionary<Material, Shader> originalShaders = new Dictionary<Material, Shader>();

	void Awake()
	{
		sphereCollider = GetComponent<SphereCollider>();
		defaultSphereColliderRadius = sphereCollider.radius;
		playerEnemySight_Optim = GetComponent<PlayerEnemySight_Optim>();
	}

	void Start()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		touchLogic = player.GetComponent<TouchLogic>();
		player.GetComponent<DonePlayerHealth>().shaderManager_ABS = this;
		player.GetComponent<AnimationControllerAndSync>().SetPlayerSphereCollider(this);
		GameObject.Find("GO_GunM9").GetComponent<GunM9>().SetPlayerSphereCollider(gameObject);
		GameObject.Find("GO_Shotgun").GetComponent<Shotgun>().SetPlayerSphereCollider(gameObject);
		endLevelController = GameObject.FindGameObjectWithTag("GameController").GetComponent<EndLevelController>();
		chipLevelSaveState = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<ChipLevelSaveState>();
		playerLevelManager = chipLevelSaveState.GetComponent<PlayerLevelManager>();
	}

	void Update()
	{
		playerEnemySight_Optim.defaultSphereColliderRadius_FromShaderManager = defaultSphereColliderRadius;
		// Remembered for the revive: death and level end set the default to zero.
		if (defaultSphereColliderRadius > 0)
			lastDefaultSphereColliderRadius = defaultSphereColliderRadius;

		for (int i = 0; i < chipEffectActive.Length; i++)
		{
			ChipInformation chip = chipLevelSaveState.chipInformation[i];
			if (chip.isUsingNow)
			{
				chip.timerToRecharge += Time.deltaTime;
				if (chipEffectActive[i] && chip.timerToRecharge >= chip.effectDuration)
					SetChipEffect(i, false);
				if (chip.timerToRecharge >= chip.effectDuration + chip.waitTimeToRecharge)
				{
					chip.isUsingNow = false;
					chip.timerToRecharge = 0;
				}
			}
		}
	}

	public void WallVisionActivated()
	{
		ActivateChip(wallVisionChip);
	}

	public void BrainSelectionActivated()
	{
		ActivateChip(brainSelectionChip);
	}

	public void EnemyFieldOfViewActivated()
	{
		ActivateChip(enemyFieldOfViewChip);
	}

	public void ResetSphereColliderRadius()
	{
		sphereCollider.radius = defaultSphereColliderRadius;
	}

	public void RestoreSphereColliderRadiusForReanimation()
	{
		defaultSphereColliderRadius = lastDefaultSphereColliderRadius;
		sphereCollider.radius = defaultSphereColliderRadius;
	}

	// Leaving the hide place or the brain vision ends the brain selection time.
	void ResetBrainVisionTimer()
	{
		ChipInformation chip = chipLevelSaveState.chipInformation[brainSelectionChip];
		if (chipEffectActive[brainSelectionChip])
		{
			chip.timerToRecharge = chip.effectDuration;
			SetChipEffect(brainSelectionChip, false);
		}
	}

	// A chip still working or recharging cannot be used again, nor any once the level's chips are spent.
	void ActivateChip(int _chip)
	{
		ChipInformation chip = chipLevelSaveState.chipInformation[_chip];
		if (chip.isUsingNow || playerLevelManager.maxNumberOfChip - playerLevelManager.usedChipInThisLevel <= 0)
			return;
		playerLevelManager.ButtonChipPressed();
		chip.isUsingNow = true;
		chip.timerToRecharge = 0;
		SetChipEffect(_chip, true);
	}

	void SetChipEffect(int _chip, bool _active)
	{
		chipEffectActive[_chip] = _active;
		switch (_chip)
		{
		case wallVisionChip:
			for (int i = 0; i < endLevelController.enemiesInLevel.Count; i++)
			{
				if (!endLevelController.enemiesInLevel[i])
					continue;
				Renderer[] renderers = endLevelController.enemiesInLevel[i].GetComponentsInChildren<Renderer>();
				for (int j = 0; j < renderers.Length; j++)
				{
					Material material = renderers[j].material;
					if (_active)
					{
						originalShaders[material] = material.shader;
						material.shader = wallVisionShader;
					}
					else if (originalShaders.ContainsKey(material))
					{
						material.shader = originalShaders[material];
					}
				}
			}
			if (!_active)
				originalShaders.Clear();
			break;
		case brainSelectionChip:
			touchLogic.enableSelectionOfEnemyBrain = _active;
			touchLogic.enableSelectionOfCameras = _active;
			break;
		case enemyFieldOfViewChip:
			for (int i = 0; i < endLevelController.enemiesInLevel.Count; i++)
			{
				if (!endLevelController.enemiesInLevel[i])
					continue;
				FovLineRendererManager[] fovLines = endLevelController.enemiesInLevel[i].GetComponentsInChildren<FovLineRendererManager>();
				for (int j = 0; j < fovLines.Length; j++)
					fovLines[j].fovLineRenderer.enabled = _active;
			}
			break;
		}
	}
}
