using UnityEngine;

/// <summary>
/// Keeps the camera on followGameObject, with x clamped to [-3.5, 3.5] and y to [-2, 2] and its own
/// z kept.
/// </summary>
public class moveCamera : MonoBehaviour {
	public float speed ;
    public GameObject followGameObject;
	// Use this for initialization
	void Start () {
        transform.position = new Vector3(Mathf.Clamp(followGameObject.transform.position.x, -3.5f, 3.5f), Mathf.Clamp(followGameObject.transform.position.y, -2f, 2f), transform.position.z);
         
    }
	
	// Update is called once per frame
	void Update () { 
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 position = Input.GetTouch(0).deltaPosition;
                transform.Translate(position.x * speed * Time.deltaTime, position.y * speed * Time.deltaTime, 0);
                // This assignment overwrites the touch translation, so the camera ends each frame
                // at the target's clamped position. Example: a target at (5, -1) puts the camera
                // at (3.5, -1).
                transform.position = new Vector3(Mathf.Clamp(followGameObject.transform.position.x, -3.5f, 3.5f), Mathf.Clamp(followGameObject.transform.position.y, -2f, 2f), transform.position.z); 
            }
        }
            transform.position = new Vector3(Mathf.Clamp(followGameObject.transform.position.x, -3.5f, 3.5f), Mathf.Clamp(followGameObject.transform.position.y, -2f, 2f), transform.position.z); 

    }
}
