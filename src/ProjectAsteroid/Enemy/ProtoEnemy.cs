/*
 * An empty component; Program and the tests find the enemy object by its type.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    public class ProtoEnemy : MonoBehaviour
    {
    }
}
