/*
 * Animator state behaviour: on entering its state, if platform charges remain, it spawns a
 * platform at the character's position, spends one charge and removes the platform three seconds
 * later.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    public class CharacterStatePlatformJump : StateMachineBehaviour
    {
        public GameObject platform;
        private CharacterController player;
        public CharacterAbilities characterAbilities;

        private GameObject castPlatform;
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Searched on every state entry. If charges remain and no CharacterController is found
            // on the animator's object or its parents, player.transform throws.
            player = animator.GetComponentInParent<CharacterController>();

            if (characterAbilities.CurrentNumPlatform > 0)
            {
                castPlatform = GameObject.Instantiate(platform, player.transform.position, Quaternion.identity);
                characterAbilities.CurrentNumPlatform--;

                Destroy(castPlatform, 3f);
            }
        }

        override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}
