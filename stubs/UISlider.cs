// Stand-in for NGUI's UISlider, which can't be had here: a value kept within 0..1, as a slider's is.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    float current;
    public float value
    {
        get => current;
        set => current = Mathf.Clamp(value, 0f, 1f);
    }
}
