using UnityEngine;
using UnityEngine.UI;
using myFishsGame;
/// <summary>
/// Sets up one level-select button: it is enabled from the saved unlock progress, and a click
/// stores the chosen level's number, target score and name for the next scene.
/// </summary>
public class SettingLevel : MonoBehaviour {
	public int lvlCurrent;
	public int lvlCurrentScore;
	int lvlCurrentUnlocked;
	public string levelName;
    
	// Use this for initialization
	void Start () {

        AddClick();
		gameObject.GetComponentInChildren<Text>().text = levelName;
		lvlCurrentUnlocked = PlayerPrefs.GetInt("lvlCurrentUnlocked",1);
        // An unlocked value missing from PlayerPrefs counts as 1. Buttons above it are disabled
        // and the current one enabled; lower ones keep their scene setting.
        if (lvlCurrent > lvlCurrentUnlocked)
        {
            GetComponent<Button>().interactable = false;
        }
        if (lvlCurrent == lvlCurrentUnlocked)
        {
            GetComponent<Button>().interactable = true;
        }
        if (lvlCurrent < lvlCurrentUnlocked)
        {
        }
	}
	// Update is called once per frame
	void Update () {

	}

	void myOnMouseDown () {
        myFishs.currentLvlPlaying= lvlCurrent;
		// MoveObject2.controlToNextLvl compares scoreHunted with this target.
		PlayerPrefs.SetInt("currentLvlScore",lvlCurrentScore);
		PlayerPrefs.SetString("LvlName",levelName);
        Camera.main.GetComponent<AudioSource>().Play();
        LoadLevel.canLoad= true;
        Debug.Log("Click lvl: " + lvlCurrent.ToString());
        
    }


    public void AddClick()
    {
      // Called once from Start, so each button gets one listener.
      gameObject.GetComponent<Button>().onClick.AddListener(() => { myOnMouseDown(); });
    }
}
