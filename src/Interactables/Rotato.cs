/*
 * Rotates the object about its local Z axis at 30 degrees per second.
 */
using UnityEngine;

public class Rotato : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        transform.Rotate(0, 0, 30 * Time.deltaTime);
    }
}
