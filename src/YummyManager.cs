using UnityEngine;
using myFishsGame;
/// <summary>
/// Spawns short-lived effect prefabs: a "yummy" matched to the eaten fish's level, and the Oop
/// effect where the player dies.
/// </summary>
public class YummyManager : MonoBehaviour {
    public GameObject Yummy1;
    public GameObject Yummy2;
    public GameObject Yummy3;
    public GameObject Oop;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void GenYummy(GameObject objFish)
    {
        // lv0 uses Yummy1, lv1 Yummy2 and lv2 Yummy3; a lv3 fish spawns nothing.
        if (objFish.GetComponent<MoveFishHun>().currentLvFish == myFishs.fishLvState.lv0)
        {
            Instantiate(Yummy1, objFish.transform.position, Quaternion.identity);
        }      
        if(objFish.GetComponent<MoveFishHun>().currentLvFish == myFishs.fishLvState.lv1)
        {
            Instantiate(Yummy2, objFish.transform.position, Quaternion.identity);
        }
        if(objFish.GetComponent<MoveFishHun>().currentLvFish == myFishs.fishLvState.lv2)
        {
            Instantiate(Yummy3, objFish.transform.position, Quaternion.identity);
        }
        
    }
    public void GenOop(GameObject player)
    {
        // MoveObject2.WhenDie calls this before moving the player, so the effect marks where it
        // died.
        Instantiate(Oop, player.transform.position, Quaternion.identity);
    }

}
