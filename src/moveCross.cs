using UnityEngine;

/// <summary>
/// Drags a crosshair by touch and turns the gun to face it.
/// </summary>
public class moveCross : MonoBehaviour {
	public float speed;
	public GameObject gun;
	private Vector3 lookPos;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                Vector2 position = Input.GetTouch(0).deltaPosition;
				transform.Translate(position.x * speed * Time.deltaTime, position.y * speed * Time.deltaTime, 0);
				lookPos = transform.position - gun.transform.position ;
				float angle = Mathf.Atan2(lookPos.y, lookPos.x) * Mathf.Rad2Deg;
				// Atan2 measures from the +x axis, so subtracting 90 makes the gun's local up
				// point at the cross. A cross straight above the gun gives 90 - 90 = 0 degrees.
				gun.transform.rotation = Quaternion.AngleAxis(angle - 90, Vector3.forward);
			}
		}
	}
}
