using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game scene menu: score, level slider, lives, level name and the button that starts the auto-hunt.
/// </summary>
public class GameMenu : MonoBehaviour {
    public MoveObject2 player;
    public GameObject SlideLevelFish;
    public Text scoreText;
    public Text liveText;
    public Text lvlNameText;
    public Button huntButton;

	// Use this for initialization
	void Start () {
        huntButton.onClick.AddListener(() => { player.FindFishHunt(); MoveObject2.isHunting = true; });
        lvlNameText.text = PlayerPrefs.GetString("LvlName");
        UpdatePlayerLive();
        UpdateButtonHunt();
	}

    /// <summary>
    /// A full slider is the level's target score.
    /// </summary>
    public void updateSlideLevelFish()
    {
        SlideLevelFish.GetComponent<UISlider>().value = player.scoreHunted / PlayerPrefs.GetInt("currentLvlScore");
    }

    public void updateScore()
    {
        scoreText.text = player.scoreHunted.ToString();
    }

    public void UpdatePlayerLive()
    {
        liveText.text = PlayerPrefs.GetInt("playerLive").ToString();
    }

    public void UpdateButtonHunt()
    {
        huntButton.GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("countFishHunted").ToString();
    }
}
