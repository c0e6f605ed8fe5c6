using System;
using UnityEngine;

/// <summary>
/// One entry of LevelLogicManager.levelObjectiveList: the objective object and its description.
/// levelObjectiveText is filled from the ITA or ENG text by the system language.
/// </summary>
[Serializable]
public class LevelObjective
{
	public GameObject levelObjective;
	public string levelObjectiveText;
	public string ITA_levelObjectiveText;
	public string ENG_levelObjectiveText;
}
