using UnityEngine;

/// <summary>
/// The player's sprite: the bite and bitten flags of its Animator. The bitten state ends by itself
/// cdTime seconds after OnBiten.
/// </summary>
public class ControlRenderSprite : MonoBehaviour {
    public float cdTime;
    float bitenTime;

	// Update is called once per frame
	void Update () {
        bitenTime -= Time.deltaTime;
        if (bitenTime < 0f && GetComponent<Animator>().GetBool("isBiten"))
        {
            BackToDefault();
        }
	}

    public void OnBite()
    {
        GetComponent<Animator>().SetBool("isBite", true);
    }

    public void OnBiteDone()
    {
        GetComponent<Animator>().SetBool("isBite", false);
    }

    public void OnBiten()
    {
        GetComponent<Animator>().SetBool("isBiten", true);
        bitenTime = cdTime;
    }

    public void BackToDefault()
    {
        GetComponent<Animator>().SetBool("isBite", false);
        GetComponent<Animator>().SetBool("isBiten", false);
    }
}
