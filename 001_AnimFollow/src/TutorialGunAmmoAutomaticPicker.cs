/*
 * At level end, calls AutomaticPick on each assigned ammo trigger in the inspector list, skipping
 * empty or destroyed slots.
 */
using UnityEngine;

public class TutorialGunAmmoAutomaticPicker : MonoBehaviour 
{

    public InGameItemTrigger[] tutorialGunAmmo = new InGameItemTrigger[0];
   
    #region NEW_LEVEL_ENDED
    public void LevelEnded()
    {
        for (int i = 0; i < tutorialGunAmmo.Length; i++)
        {
            if(tutorialGunAmmo[i] != null)
            {
                tutorialGunAmmo[i].AutomaticPick();
            }
        }
    }
    #endregion
    
}
