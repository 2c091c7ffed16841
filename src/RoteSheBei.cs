/*
 * Spins its object about its own up axis at 20 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class RoteSheBei : MonoBehaviour
{
    void Start()
    {
        
    }

    void LateUpdate()
    {
        transform.Rotate(Vector3.up*Time.deltaTime*20f);
    }
}
