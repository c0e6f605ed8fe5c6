using System;
using UnityEngine;

/// <summary>
/// Time-of-day look of a level, on the GameController: sun light, ambient light, fog colour and
/// sky box for the style LevelLogicManager picks.
/// </summary>
public class ClimaticManager : MonoBehaviour
{
	public enum ClimaticStyle
	{
		Noon,
		Evening,
		Dawn
	}

	[Serializable]
	public class ClimaticSetting
	{
		public Color sunColor = Color.white;
		public float sunIntensity = 1f;
		public Color ambientLight = Color.gray;
		public Color fogColor = Color.gray;
		public Material skyBox;
	}

	public Light sunLight;
	public ClimaticSetting noon = new ClimaticSetting();
	public ClimaticSetting evening = new ClimaticSetting();
	public ClimaticSetting dawn = new ClimaticSetting();

	public void Initialize(ClimaticStyle _climaticStyle)
	{
		ClimaticSetting setting = noon;
		switch (_climaticStyle)
		{
			case ClimaticStyle.Evening:
				setting = evening;
				break;
			case ClimaticStyle.Dawn:
				setting = dawn;
				break;
		}

		if (sunLight)
		{
			sunLight.color = setting.sunColor;
			sunLight.intensity = setting.sunIntensity;
		}
		RenderSettings.ambientLight = setting.ambientLight;
		RenderSettings.fogColor = setting.fogColor;
		if (setting.skyBox)
		{
			RenderSettings.skybox = setting.skyBox;
		}
	}
}
