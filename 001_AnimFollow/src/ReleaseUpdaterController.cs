/*
 * Migrates saved player data between releases: a stored release number below the patch value gets
 * the patch applied, then the stored number is always raised to the latest release.
 */
using UnityEngine;

public class ReleaseUpdaterController : MonoBehaviour 
{

    private PlayerInformation playerInformation;
    private float patch_1050401 = 105.0401F * 10000; // 1050401
    private float lastGameRelease = 105.0401F * 10000; // 1050401

    private void Awake()
    {
        playerInformation = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerInformation>();
        if (playerInformation.gameReleaseVersion < patch_1050401)
        {
            Patch_1050401();
        }
        playerInformation.gameReleaseVersion = lastGameRelease;
    }

    private void Patch_1050401()
    {
        playerInformation.showAdDuringLoadingLimit = 3;
    }
}
