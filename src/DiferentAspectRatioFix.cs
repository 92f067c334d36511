/*
 * Each frame scales Target uniformly by the factor chosen from the screen's width-to-height ratio.
 */
using UnityEngine;

public class DiferentAspectRatioFix : MonoBehaviour
{
    public RectTransform Target;
    public float A169;
    public float A32;
    public float A43;

    void Start()
    {

    }

    void Update()
    {
        var aspect = (float)Screen.width / Screen.height;

        // Example: 1920x1080 gives 1.78 and uses A169; 3:2 gives exactly 1.5 and uses A32; 4:3 or
        // portrait uses A43.
        if (aspect >= 1.7f)
        {
            Target.localScale = Vector3.one * A169;
        }
        else if (aspect >= 1.5f)
        {
            Target.localScale = Vector3.one * A32;
        }
        else
        {
            Target.localScale = Vector3.one * A43;
        }
    }
}
