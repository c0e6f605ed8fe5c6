/*
 * Shows one tutorial screen when the player is in this trigger and the manager allows tutorials,
 * first activating an optional linked object; leaving the trigger re-arms it and tells the
 * manager.
 */
using UnityEngine;

public class TutorialTrigger : MonoBehaviour 
{
    private InGameTutorialManager inGameTutorialManager;
    public TutorialLevelScreenKind tutorialKind;
    public bool tutorialShowed;

    public GameObject activateThis;
	// Use this for initialization
	void Start ()
    {
        if (activateThis)
        {
            // The linked object stays hidden until this trigger's screen is shown.
            activateThis.SetActive(false);
        }
        inGameTutorialManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<InGameTutorialManager>();
	}
		
    void OnTriggerStay(Collider other)
    {
        
        // Checked on every stay rather than on enter, so a player already inside gets the screen
        // as soon as canShowTutorials turns true; tutorialShowed prevents a repeat on each physics
        // step.
        if (!tutorialShowed && other.GetComponent<Collider>().gameObject.CompareTag("Player"))
        {
            if(inGameTutorialManager.canShowTutorials)
            {
                tutorialShowed = true;
                ShowThisTutorialScreen();       
            }            
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<Collider>().gameObject.CompareTag("Player"))
        {
            // Re-arms the trigger so the same screen shows again on the next visit.
            tutorialShowed = false; //so can be tririgurered other times
            inGameTutorialManager.ExitedFromTriggerOkSimulation();
        }
    }

    private void ShowThisTutorialScreen()
    {
        if (activateThis)
        {
            activateThis.SetActive(true);
        }
        inGameTutorialManager.ShowTutorialScreen(this);
    }
}
