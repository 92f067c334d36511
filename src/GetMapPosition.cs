using UnityEngine;

/// <summary>
/// Copies another RectTransform's anchored position every frame so this one follows it.
/// </summary>
public class GetMapPosition : MonoBehaviour
{

    public RectTransform MapRect;
    private RectTransform _transform;
    // Use this for initialization
    void Start()
    {

        _transform = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {

        _transform.anchoredPosition = MapRect.anchoredPosition;
    }
}
