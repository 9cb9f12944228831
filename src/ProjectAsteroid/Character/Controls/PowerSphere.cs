/*
 * While FireEnergy is set in the shared asset, spawns one energy prefab at this object's position
 * every frame.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    public class PowerSphere : MonoBehaviour
    {
        [SerializeField]
        private CharacterActionsData characterActionsData;
        [SerializeField]
        private GameObject energy;
        [SerializeField]
        private GameObject target;

        void Start()
        {

        }

        void Awake()
        {

        }

        void Update()
        {
            if (characterActionsData.FireEnergy)
            {
                // A 180 degree step always reaches the target rotation, so each projectile takes
                // the target transform's orientation.
                Instantiate(energy, transform.position, Quaternion.RotateTowards(transform.rotation, target.transform.rotation, 180));
               

            }
        }
    }
}
