/*
 * Asks the GameController's InGameTutorialManager to show the chosen tutorial screen kind each
 * time a collider tagged Player enters this trigger.
 */
using UnityEngine;

public class ShowTutorialScreenOnTrigger : MonoBehaviour
{
    private InGameTutorialManager inGameTutorialManager;
    public TutorialLevelScreenKind tutorialLevelScreenKind;
	// Use this for initialization
	void Start ()
    {
        inGameTutorialManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<InGameTutorialManager>();
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            inGameTutorialManager.ShowTutorialScreenKind(tutorialLevelScreenKind);
        }
    }
}
