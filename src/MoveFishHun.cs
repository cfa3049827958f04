using UnityEngine;
using myFishsGame;

/// <summary>
/// Hunted fish. Its level decides who eats whom; it swims along x and turns back at x -8 and 8.
/// </summary>
public class MoveFishHun : MonoBehaviour {
    public myFishs.fishLvState currentLvFish;
    public float speed;

	// Update is called once per frame
	void Update () {
        transform.Translate(Time.deltaTime * speed, 0, 0);
        if (transform.position.x > 8f) { speed = -Mathf.Abs(speed); }
        if (transform.position.x < -8f) { speed = Mathf.Abs(speed); }
	}
}
