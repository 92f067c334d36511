using UnityEngine;

/// <summary>
/// Very simple smooth follow camera script.
/// </summary>
public class SmoothCamera : MonoBehaviour
{
    /// <summary>
    /// The object to look at.
    /// </summary>
    public Transform target;

    /// <summary>
    /// The time to get to the target.
    /// </summary>
    public float dampTime = 0.15f;

    private Vector3 velocity = Vector3.zero;

    // Update is called once per frame
    void Update()
    {
        if (target)
        {
            Vector3 point = camera.WorldToViewportPoint(target.position);

            // The camera follows so that the target sits at viewport point (0.17, 0.3), toward the
            // lower left of the screen.
            Vector3 offset = target.position - camera.ViewportToWorldPoint(new Vector3(0.17f, 0.3f, point.z));

            Vector3 destination = transform.position + offset;

            transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
        }
    }
}
