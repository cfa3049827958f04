/*
 * Drives the player fish: touch drags move and flip it, and a trigger contact with a "fishHunted"
 * object either eats that fish or kills and respawns the player, depending on which level is
 * higher. Eating raises scoreHunted, asks GameMenu to refresh its score and slider, and reads that
 * slider to raise currentLvState, which in turn sets the player's scale. A timed auto-hunt mode,
 * switched on through the static isHunting flag, lerps the player along listFishs, which
 * FindFishHunt must fill first. Level unlocking, lives and the hunted-fish count persist in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using myFishsGame;

public class MoveObject2 : MonoBehaviour {
    public GameObject player;
    public float speed;
    /// <summary>
    /// True keeps a positive x scale; Update reapplies the sign every frame.
    /// </summary>
    bool isLeft;
    bool direction = false;
    public int fish ;
    public float scoreHunted;
    public GameObject slideLevelFish;
    public GameObject ReadyText;
    public myFishs.fishLvState currentLvState;
    public GameObject otherSoundPlayHere2;
    AudioSource otherSoundPlayHere;
    public AudioClip onEat;
    public AudioClip onDie;
    public AudioClip onUp;
    bool isStart = false;
    /// <summary>
    /// Tracks the lv2 stage so the level-up sound plays once on entering lv2 and once on moving on
    /// to lv3; it is cleared at lv3 and on respawn.
    /// </summary>
    bool isUnlockNextLvl = false;
    public GameObject objSpriteRender;
    /// <summary>
    /// Static, so other scripts can start auto-hunt; while it is set, contact with a bigger fish
    /// does not kill the player.
    /// </summary>
    public static bool isHunting = false;
    List<GameObject> listFishs;
    public GameObject[] FishsForHunt;
    public static bool ooopDone = false;
    public GameMenu gameMenu;
    public float hungtingTime;
    /// <summary>
    /// Index into listFishs of the current auto-hunt target; both fish searches reset it to 0.
    /// </summary>
    int huntIndex ;
    GameObject objFish;
    public float cdTime;
    // Use this for initialization
    void Start() {
        // Static fields outlive scene loads, so they are reset here for each play.
        ooopDone = false;
        listFishs = new List<GameObject>();
        isHunting = false;
        // Falls back to the first child when no object has the tag; later calls need its Animator
        // and ControlRenderSprite.
        objSpriteRender = GameObject.FindGameObjectWithTag("objSpriteRender");
        if (objSpriteRender == null)
        {
            objSpriteRender = transform.GetChild(0).gameObject;
        }
        FishForHuntObject();
        isLeft = true;
        isUnlockNextLvl = false;
        
        gameMenu.updateSlideLevelFish();
        currentLvState = myFishs.fishLvState.lv1;
        otherSoundPlayHere = otherSoundPlayHere2.GetComponent<AudioSource>();
    }


    void updateSlide()
    {
    }

    public void CheckPlayerStat()
    {
        controlToNextLvl();
        updateFishPlayer();
    }
    void Update() {
        if (isHunting)
        {
            OnPlayerHuntling();
        }
            
        #region moveFishPlayer
        // Only the sign of the x scale changes here, so the size set by updateFishPlayer is kept.
        if(isLeft)
        { transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z); } 
        else { transform.localScale = new Vector3(-1 * Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z); }

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved && !objSpriteRender.GetComponent<Animator>().GetBool("isBiten"))
            {
                if (Input.GetTouch(0).deltaPosition.x > 0f) { isLeft = false; }
                if (Input.GetTouch(0).deltaPosition.x < 0f) { isLeft = true; }
                Vector2 position = Input.GetTouch(0).deltaPosition;
                // A 20-pixel drag with speed 0.5 at 0.02 s per frame moves 0.2 units; the next
                // line clamps the position to x in [-8, 8] and y in [-5, 5].
                transform.Translate(position.x * speed * Time.deltaTime, position.y * speed * Time.deltaTime, 0);
                transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8f, 8f), Mathf.Clamp(transform.position.y, -5f, 5f), transform.position.z);
            }
        }
        #endregion
    }

    public void onBite(Collider2D other)
    {
       
        objSpriteRender.GetComponent<ControlRenderSprite>().BackToDefault();
       objSpriteRender.GetComponent<ControlRenderSprite>().OnBite();
        otherSoundPlayHere.clip = onEat;
        otherSoundPlayHere.Play();
       
       scoreHunted++;       
        // Deactivated fish drop out of later FindGameObjectsWithTag searches, which return only
        // active objects.
        other.gameObject.SetActive(false);
       gameMenu.updateScore();
       gameMenu.updateSlideLevelFish();

        // The bounds are strict, so a slider value of exactly 0.3 or 0.6 leaves the level
        // unchanged.
        if (gameMenu.SlideLevelFish.GetComponent<UISlider>().value> 0.3f && gameMenu.SlideLevelFish.GetComponent<UISlider>().value < 0.6f)
        {
            if(!isUnlockNextLvl)
            {
                otherSoundPlayHere.clip = onUp;
                otherSoundPlayHere.Play();
            }
            isUnlockNextLvl = true;
            currentLvState = myFishs.fishLvState.lv2;
        }
        // A jump from below 0.3 straight past 0.6 reaches lv3 with isUnlockNextLvl still false, so
        // no level-up sound plays.
        if (gameMenu.SlideLevelFish.GetComponent<UISlider>().value > 0.6f)
        {
            if (isUnlockNextLvl)
            {
                otherSoundPlayHere.clip = onUp;
                otherSoundPlayHere.Play();
            }
            
            isUnlockNextLvl = false;
            currentLvState = myFishs.fishLvState.lv3;
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "fishHunted")
        {
            
            // Enum order lv0 < lv1 < lv2 < lv3 decides: the player eats only a fish of strictly
            // lower level, and an equal or higher fish kills it.
            if(this.currentLvState > other.gameObject.GetComponent<MoveFishHun>().currentLvFish)
            {
                onBite(other);
               PlayerPrefs.SetInt("countFishHunted",PlayerPrefs.GetInt("countFishHunted",0)+1);
               gameMenu.UpdateButtonHunt();

                Camera.main.gameObject.GetComponent<YummyManager>().GenYummy(other.gameObject);
            }
            else
            {
                if(!isHunting)
                {
                otherSoundPlayHere.clip = onDie;
                otherSoundPlayHere.Play();
                scoreHunted = 0;
                respawnPlayer();
                }
              
            }

        }
        // Runs after every trigger, whatever the tag, to check unlocking and rescale the player.
        CheckPlayerStat();

    }

    /// <summary>
    /// Auto-chase through listFishs. FindFishHunt must fill the list before isHunting is set, or
    /// listFishs[huntIndex] is out of range.
    /// </summary>
    public void OnPlayerHuntling()
    {
        GetComponent<CircleCollider2D>().enabled = true;
        // The timer counts down each frame; when it expires, hunting stops and the timer is set
        // back to 3 for the next hunt.
        hungtingTime = hungtingTime - Time.deltaTime;
        if (hungtingTime < 0)
        {
            isHunting = false;
            hungtingTime = 3;
            objSpriteRender.GetComponent<ControlRenderSprite>().OnBiteDone();
        }

        if (gameObject.transform.position.x < listFishs[huntIndex].transform.position.x)
        {
            isLeft = false;
        }
        else
        {
            isLeft = true;
        }
        // Each frame covers 15% of the remaining distance, so the approach slows near the target.
        gameObject.transform.position = Vector2.Lerp(gameObject.transform.position, listFishs[huntIndex].transform.position, 0.15f);
        // Within 0.1 units the target switches to the next fish; on the last fish huntIndex stays
        // put and the chase continues until the timer ends.
        if (Vector2.Distance(gameObject.transform.position, listFishs[huntIndex].transform.position) < 0.1f && huntIndex < listFishs.Count-1)
        {
            huntIndex++;
           objSpriteRender.GetComponent<ControlRenderSprite>().OnBiteDone();
        }

    }

    public void FishForHuntObject()
    {
        huntIndex = 0;
        FishsForHunt = GameObject.FindGameObjectsWithTag("fishHunted");
        // objFish keeps its earlier choice across calls; only the first call seeds it with the
        // first fish found.
        if (objFish == null)
        {
            objFish = FishsForHunt[0];
        }
        for (int i = 0; i < FishsForHunt.Length; i++)
        {
            // A fish replaces objFish only if it is strictly closer and of a lower level, so ties
            // keep the earlier pick.
            if ((Vector2.Distance(gameObject.transform.position, FishsForHunt[i].transform.position) < Vector2.Distance(gameObject.transform.position, objFish.transform.position)) && currentLvState > FishsForHunt[i].gameObject.GetComponent<MoveFishHun>().currentLvFish)
            {
                objFish = FishsForHunt[i];
            }
        }
    }
    public void FindFishHunt()
    {
        huntIndex = 0;
        // Collects every active fish of a lower level than the player, in the order
        // FindGameObjectsWithTag returns them.
        listFishs = new List<GameObject>();
        FishsForHunt = GameObject.FindGameObjectsWithTag("fishHunted");

        for (int i = 0; i < FishsForHunt.Length; i++)
        {
            if (currentLvState > FishsForHunt[i].GetComponent<MoveFishHun>().currentLvFish)
                { listFishs.Add(FishsForHunt[i]); }
        }
        Debug.Log(listFishs.Count.ToString());
    }

    void updateFishPlayer()
    {
        // Any state other than lv1, lv2 or lv3 leaves the scale unchanged.
        if (currentLvState == myFishs.fishLvState.lv1)
        {
            transform.localScale = new Vector3(0.6f, 0.6f, 1);
        }
        if (currentLvState == myFishs.fishLvState.lv2)
        {
            transform.localScale = new Vector3(0.81f, 0.81f, 1);
        }
        if (currentLvState == myFishs.fishLvState.lv3)
        {
            transform.localScale = new Vector3(1.2f, 1.2f, 1);
        }
        


    }
    public void respawnPlayer()
    {
        // The effect is spawned before the move to the origin, so it appears where the player
        // died.
        WhenDie();
        scoreHunted =0;
        currentLvState = myFishs.fishLvState.lv1;
        isUnlockNextLvl = false;
        gameMenu.updateScore();
        gameMenu.updateSlideLevelFish();
    }

    public void WhenDie()
    {
        Camera.main.gameObject.GetComponent<YummyManager>().GenOop(gameObject);
        gameObject.transform.position = Vector2.zero;
        objSpriteRender.GetComponent<ControlRenderSprite>().OnBiten();
    }
    void RespawnPlayer2()
    {
        if (PlayerPrefs.GetInt("playerLive") <= 0)
        {
            // Rounds the unlocked level down to the first of its group of three: 5 becomes 4, and
            // 7 stays 7. The result then leaves a remainder of 1, so the next check does not run.
            if (PlayerPrefs.GetInt("lvlCurrentUnlocked") % 3 != 0)
                PlayerPrefs.SetInt("lvlCurrentUnlocked", ((PlayerPrefs.GetInt("lvlCurrentUnlocked") / 3) * 3 + 1));

            if (PlayerPrefs.GetInt("lvlCurrentUnlocked") % 3 == 0)
                PlayerPrefs.SetInt("lvlCurrentUnlocked", ((PlayerPrefs.GetInt("lvlCurrentUnlocked") / 3) * 3));
            // With no lives left, lives are refilled to 3 and scene index 1 is loaded.
            PlayerPrefs.SetInt("playerLive",3);
            Application.LoadLevel(1);
        }
        else
        {
            // A life is taken only while the Animator is disabled.
            if(!GetComponent<Animator>().enabled)
            {
            PlayerPrefs.SetInt("playerLive", PlayerPrefs.GetInt("playerLive") - 1);
            gameMenu.UpdatePlayerLive();
            }

            
        }

            scoreHunted = 0;
            currentLvState = myFishs.fishLvState.lv1;
            gameMenu.updateScore();
            gameMenu.updateSlideLevelFish();
            // While it runs, the loop keeps the collider off and defaultState false.
            while (cdTime > 0)
            {
                cdTime = cdTime - Time.deltaTime;
                GetComponent<Animator>().enabled = true;            
                GetComponent<CircleCollider2D>().enabled = false;
                gameObject.GetComponent<Animator>().SetBool("defaultState", false);
            }

            // The collider and defaultState come back only when cdTime has ended below zero; at
            // exactly zero they stay off.
            if (cdTime < 0)
            {
                GetComponent<CircleCollider2D>().enabled = true;
                gameObject.GetComponent<Animator>().SetBool("defaultState", true);
            }
    }
    void WhileGameNotStart()
    {
        // Until isStart is set, the collider stays off so no contact can happen.
        if (!isStart)
        {
            GetComponent<CircleCollider2D>().enabled = false;
            GetComponent<Animator>().enabled = true;
            gameObject.GetComponent<Animator>().SetBool("defaultState", false);
      
        }
        else
        {
            GetComponent<Animator>().enabled = false;
           ReadyText.SetActive(false);
        }
    }

    void controlToNextLvl()
    {
        // Example: with 2 unlocked, level 2 being played and a target of 10, a score of 10 unlocks
        // 3 and adds a life. Later calls fail the test, since 2 is now below 3.
        if (scoreHunted >= PlayerPrefs.GetInt("currentLvlScore") && myFishs.currentLvlPlaying >= PlayerPrefs.GetInt("lvlCurrentUnlocked", 1))
        { PlayerPrefs.SetInt("lvlCurrentUnlocked", PlayerPrefs.GetInt("lvlCurrentUnlocked", 1) + 1);
        PlayerPrefs.SetInt("playerLive", PlayerPrefs.GetInt("playerLive") + 1);
        
        }

        
    }


}
