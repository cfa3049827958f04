using UnityEngine;

public class translateParticles : MonoBehaviour {
    public float speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Drifts along local y at speed units per second.
        transform.Translate(0, Time.deltaTime * speed, 0);
	}
}
