/*
 * Moves the object back and forth along world X between minus and plus platformHorizontalDistance
 * at platformSpeed units per second.
 */
using UnityEngine;

public class PlatformHorizontal : MonoBehaviour
{
    [SerializeField]
    private float platformSpeed;
    [SerializeField]
    private float platformHorizontalDistance;
    private bool moveRight;

    void Start()
    {

    }

    void Update()
    {
        // Direction flips only after a bound is crossed, so the platform can overshoot by one
        // frame's step. Inside the range it starts moving left, because moveRight defaults to
        // false.
        if (transform.position.x > platformHorizontalDistance)
        {
            moveRight = false;
        }

        if (transform.position.x < -platformHorizontalDistance)
        {
            moveRight = true;
        }

        if (moveRight)
            transform.position = new Vector3(transform.position.x + platformSpeed * Time.deltaTime, transform.position.y, transform.position.z);
        else
            transform.position = new Vector3(transform.position.x - platformSpeed * Time.deltaTime, transform.position.y, transform.position.z);
    }
}
