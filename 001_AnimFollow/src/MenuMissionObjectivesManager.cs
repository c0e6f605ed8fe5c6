/*
 * Fills five menu text meshes with mission objective strings in Italian or English, chosen from
 * the system language. Start and SetStealthMissionObjectiveText write the same stealth-mission
 * set. SetSniperMissionObjectiveText writes the sniper title and four horde strings into the same
 * five meshes, so whichever of the two ran last decides what the menu shows.
 */
using UnityEngine;

public class MenuMissionObjectivesManager : MonoBehaviour {

	/// <summary>
	/// Both mission types share these five meshes; their names match only the stealth layout.
	/// </summary>
	public TextMesh objectiveTitleTextMesh;
	public TextMesh objectiveLevelEndedTextMesh;
	public TextMesh objectiveStealthTextMesh;
	public TextMesh objectiveKillTextMesh;
	public TextMesh objectiveSecretFoundedTextMesh;
	
	public string objectiveTitle_ITA;
	public string objectiveTitle_ENG;
	
	public string objectiveLevelEndedString_ITA;
	public string objectiveLevelEndedString_ENG;
	
	public string objectiveStealth_ITA;
	public string objectiveStealth_ENG;
	
	public string objectiveKill_ITA;
	public string objectiveKill_ENG;
	
	public string objectiveSecretFounded_ITA;
	public string objectiveSecretFounded_ENG;
	
	/// <summary>
	/// Sniper strings have no mesh of their own and are shown through the meshes declared above.
	/// </summary>
	public string SNIPER_objectiveTitle_ITA;
	public string SNIPER_objectiveTitle_ENG;
	public string SNIPER_objectiveHorde1EndedString_ITA;
	public string SNIPER_objectiveHorde1EndedString_ENG;
	public string SNIPER_objectiveHorde2EndedString_ITA;
	public string SNIPER_objectiveHorde2EndedString_ENG;
	public string SNIPER_objectiveHorde3EndedString_ITA;
	public string SNIPER_objectiveHorde3EndedString_ENG;
	public string SNIPER_objectiveHorde4EndedString_ITA;
	public string SNIPER_objectiveHorde4EndedString_ENG;

	// Use this for initialization
	void Start () {
	
		// The SystemLanguage enum name is compared as text, and every other language, not only
		// English, falls back to the _ENG strings.
		if(Application.systemLanguage.ToString() == "Italian"){
	
			objectiveTitleTextMesh.text = objectiveTitle_ITA;
			objectiveLevelEndedTextMesh.text = objectiveLevelEndedString_ITA;
			objectiveStealthTextMesh.text = objectiveStealth_ITA;
			objectiveKillTextMesh.text = objectiveKill_ITA;
			objectiveSecretFoundedTextMesh.text = objectiveSecretFounded_ITA;
		}
		else{
			objectiveTitleTextMesh.text = objectiveTitle_ENG;
			objectiveLevelEndedTextMesh.text = objectiveLevelEndedString_ENG;
			objectiveStealthTextMesh.text = objectiveStealth_ENG;
			objectiveKillTextMesh.text = objectiveKill_ENG;
			objectiveSecretFoundedTextMesh.text = objectiveSecretFounded_ENG;
		}
	}
	
	/// <summary>
	/// Needed after a sniper mission was shown, because the sniper method overwrites all five
	/// meshes.
	/// </summary>
	public void SetStealthMissionObjectiveText(){
		
		if(Application.systemLanguage.ToString() == "Italian"){
	
			objectiveTitleTextMesh.text = objectiveTitle_ITA;
			objectiveLevelEndedTextMesh.text = objectiveLevelEndedString_ITA;
			objectiveStealthTextMesh.text = objectiveStealth_ITA;
			objectiveKillTextMesh.text = objectiveKill_ITA;
			objectiveSecretFoundedTextMesh.text = objectiveSecretFounded_ITA;
		}
		else{
			objectiveTitleTextMesh.text = objectiveTitle_ENG;
			objectiveLevelEndedTextMesh.text = objectiveLevelEndedString_ENG;
			objectiveStealthTextMesh.text = objectiveStealth_ENG;
			objectiveKillTextMesh.text = objectiveKill_ENG;
			objectiveSecretFoundedTextMesh.text = objectiveSecretFounded_ENG;
		}
	}
	
	
	public void SetSniperMissionObjectiveText(){
		
		if(Application.systemLanguage.ToString() == "Italian"){
	
			objectiveTitleTextMesh.text = SNIPER_objectiveTitle_ITA;
			// Horde results map in order onto the level-ended, stealth, kill and secret meshes:
			// horde 1 goes to the first and horde 4 to the last.
			objectiveLevelEndedTextMesh.text = SNIPER_objectiveHorde1EndedString_ITA;
			objectiveStealthTextMesh.text = SNIPER_objectiveHorde2EndedString_ITA;
			objectiveKillTextMesh.text = SNIPER_objectiveHorde3EndedString_ITA;
			objectiveSecretFoundedTextMesh.text = SNIPER_objectiveHorde4EndedString_ITA;
		}
		else{
			objectiveTitleTextMesh.text = SNIPER_objectiveTitle_ENG;
			
			objectiveLevelEndedTextMesh.text = SNIPER_objectiveHorde1EndedString_ENG;
			objectiveStealthTextMesh.text = SNIPER_objectiveHorde2EndedString_ENG;
			objectiveKillTextMesh.text = SNIPER_objectiveHorde3EndedString_ENG;
			objectiveSecretFoundedTextMesh.text = SNIPER_objectiveHorde4EndedString_ENG;
		}
	}
}
