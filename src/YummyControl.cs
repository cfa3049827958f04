using UnityEngine;

public class YummyControl : MonoBehaviour {
    float cdTime = 1.5F;
	// Use this for initialization
	void Start () {
        GetComponent<SpriteRenderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
        cdTime -= Time.deltaTime;
        // Hidden for the first 0.1 s, then shown, and destroyed at 1.5 s.
        if(cdTime<1.4f)
        {
            GetComponent<SpriteRenderer>().enabled = true;
        }
        if(cdTime<0f)
        {
            Destroy(gameObject);
        }
	}
}
