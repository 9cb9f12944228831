/*
 * Spins the object about its Z axis by adding speed times frame time to a stored angle every
 * frame.
 */
using UnityEngine;

public class PlatformFlip : MonoBehaviour
{
    [SerializeField]
    private float platformRotateSpeed;
    private float z;

    void Start()
    {

    }

    void Update()
    {
        z += Time.deltaTime * platformRotateSpeed;
        transform.rotation = Quaternion.Euler(0, 0, z);
    }
}
