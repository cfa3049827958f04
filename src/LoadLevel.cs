using UnityEngine;

/// <summary>
/// Level select: once a level button sets canLoad, loads the game scene.
/// </summary>
public class LoadLevel : MonoBehaviour {
    public static bool canLoad = false;
    public int level;

	// Update is called once per frame
	void Update () {
        if (canLoad)
        {
            canLoad = false;
            Application.LoadLevel(level);
        }
	}
}
