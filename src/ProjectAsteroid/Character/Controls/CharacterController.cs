/*
 * Sets health in the shared stats asset at start and reloads the first build scene once health is
 * zero or less. Touching a Ground-tagged collider refills platform charges. Contact with an object
 * named MovingPlatform parents the character to it until the contact ends, so the character rides
 * along.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ProjectAsteroid
{
    public class CharacterController : MonoBehaviour
    {   
        public CharacterAbilities characterAbilities;
        public CharacterStats characterStats;

        void Start()
        {
            characterStats.Health = 100;
        }

        void Update()
        {
            if (characterStats.Health <= 0)
            {
                // Index 0 is the first scene in the build settings, and the check repeats every
                // frame while health stays at or below zero.
                SceneManager.LoadScene(0);
            }
        }

        void OnCollisionEnter(Collision collision)
        {
            if (collision.collider.CompareTag("Ground"))
            {
                characterAbilities.CurrentNumPlatform = characterAbilities.MaxNumPlatform;
            }

            if (collision.gameObject.name.Equals("MovingPlatform"))
            {

                transform.parent = collision.transform;
            }
        }

        void OnCollisionExit(Collision collision)
        {
            if (collision.gameObject.name.Equals("MovingPlatform"))
            {
              
                    transform.parent = null;
            }
        }


    }

}
