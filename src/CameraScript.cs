using UnityEngine;

/// <summary>
/// Follows the target on X and Y only, with Z fixed at lockedZ plus offset.z. Each frame closes
/// 12.5% of the remaining gap, so from 10 units away the first frame moves 1.25.
/// </summary>
public class CameraScript : MonoBehaviour
{
    public Transform target; // The object for the camera to follow
    public Vector3 offset; // Offset from the target
    public float smoothSpeed = 0.125f; // Smoothing factor
    public float lockedZ = -10f; // Fixed Z-axis position for the camera

    void LateUpdate()
    {
        if (target != null)
        {
            // Calculate the desired position
            Vector3 desiredPosition = new Vector3(target.position.x + offset.x, target.position.y + offset.y, lockedZ + offset.z);

            // Smoothly interpolate to the desired position
            Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed);

            // Update the camera position
            transform.position = smoothedPosition;
        }
    }
}
