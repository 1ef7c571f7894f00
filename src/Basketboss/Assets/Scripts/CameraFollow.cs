/*
 * Eases the camera toward the followed body's position plus an offset each physics step using
 * SmoothDamp, while keeping the camera's own z.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    [SerializeField]
    private Vector2 offset;
    [SerializeField]
    private float followSpeed = 0.4f;
    public Rigidbody2D followTarget;
    /// <summary>
    /// SmoothDamp's running velocity, which must persist between calls for the easing to stay
    /// continuous.
    /// </summary>
    Vector3 velocity = Vector3.zero;

    void FixedUpdate()
    {
        Vector3 currentPos = followTarget.position + offset;
        currentPos.z = transform.position.z;
        transform.position = Vector3.SmoothDamp(transform.position, currentPos, ref velocity, followSpeed);
    }
}
