using UnityEngine;

/// <summary>
/// Turns its object each frame while it is enabled, at Speed degrees per second about each axis.
/// </summary>
public class ObjectRotator : MonoBehaviour
{
    public Vector3 Speed;

    void Update()
    {
        transform.Rotate(Speed * Time.deltaTime);
    }
}
