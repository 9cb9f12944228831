/*
 * Pushes the projectile along its forward axis every frame and destroys any Enemy-tagged object
 * that enters its trigger.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    public class EnergyProjectile : MonoBehaviour
    {
        private Rigidbody projectileRB;
        [SerializeField]
        private int dmgAmount;
        private GameObject protoEnemy;
        private ProtoEnemy proenemy;

        void Start()
        {
            projectileRB = GetComponent<Rigidbody>();
            proenemy = gameObject.GetComponent<ProtoEnemy>();
        }

        void Update()
        {
            // An impulse added every frame makes the speed keep growing instead of holding steady.
            projectileRB.AddForce(transform.forward * 5f, ForceMode.Impulse);

            // Runs every frame, but the first call already schedules removal 0.5 seconds later.
            Destroy(gameObject, 0.5f);
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.CompareTag("Enemy"))
            {
               
                    Destroy(other.gameObject);
            }
        }
        


    }
}
