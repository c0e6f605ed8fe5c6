/*
 * Chooses the scene's lightmaps on wake: outside the two menu scenes, a quality option above 2
 * loads far lightmap textures from a Resources folder, otherwise every lightmap is cleared.
 */
using UnityEngine;

public class LightmapManager : MonoBehaviour
{

    public string lightmapFolderName;

    private PlayerInformation playerInformation;

    void Awake()
    {
        if (Application.loadedLevelName != "MainScreen" && Application.loadedLevelName != "TitleScreen")
        {
            playerInformation = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerInformation>();
            if (playerInformation.optionQuality > 2)
            {
                SetLightMaps(lightmapFolderName);
            }
            else
            {
                LightmapSettings.lightmaps = new LightmapData[0];
            }
        }
    }

    void SetLightMaps(string pathString)
    {
        // An empty folder name leaves the scene's current lightmaps as they are.
        if (pathString != string.Empty)
        {
            string lightmapFolderPath = "LightMaps/" + lightmapFolderName;
            Object[] loadedLightmaps = Resources.LoadAll(lightmapFolderPath);
            // One slot fewer than the assets found: a folder with 4 assets fills indices 0 to 2
            // from textures named LightmapFar-0 to LightmapFar-2.
            LightmapData[] thisLightmaps = new LightmapData[loadedLightmaps.Length - 1];

            for (int i = 0; i < loadedLightmaps.Length - 1; i++)
            {
                LightmapData thisLightMapData = new LightmapData();
                thisLightMapData.lightmapFar = Resources.Load(lightmapFolderPath + "/LightmapFar-" + i) as Texture2D;
                thisLightmaps[i] = thisLightMapData;
            }
            LightmapSettings.lightmaps = thisLightmaps;
        }
    }
}
