/*
 * Turns mouse motion into accumulated yaw and pitch angles and clamps pitch to limits from the
 * shared CharacterActionsData asset. It applies them to a target transform that the camera looks
 * at. While any movement flag in that asset is set, the player body also turns toward the camera
 * yaw.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    public class CharacterCameraController : MonoBehaviour
    {
        [SerializeField]
        private CharacterActionsData characterActions;

        public Transform target;
        public Transform player;
        float mouseX;
        float mouseY;
        private float yAxisPosClamp;
        private float yAxisNegClamp;
        private float playerSpeedRotation;
        void Start()
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;

            VariableAssignment();
        }

        /// <summary>
        /// Copies the clamp limits and turn rate once at Start, so later asset edits do not reach
        /// them, while RotationSpeed is read live every frame.
        /// </summary>
        private void VariableAssignment()
        {
            yAxisPosClamp = characterActions.CameraYAxisPositiveClamp;
            yAxisNegClamp = characterActions.CameraYAxisNegativeClamp;
            playerSpeedRotation = characterActions.PlayerSpeedRotation;
        }

        void Update()
        {
            MouseXYGets();

            // Clamping the stored angle itself means mouse motion past a limit is discarded and
            // does not have to be undone before the view moves back.
            mouseY = Mathf.Clamp(mouseY, yAxisNegClamp, yAxisPosClamp);

            CameraAndPlayerRotate();


        }

        private void CameraAndPlayerRotate()
        {   //Lock's Player when Player isn't moving
            if (!characterActions.MoveForward && !characterActions.MoveBack && !characterActions.MoveRight && !characterActions.MoveLeft)
            {
                transform.LookAt(target);

                target.rotation = Quaternion.Euler(mouseY, mouseX, 0);
            }
            else //Player is moving
            {
                transform.LookAt(target);

                target.rotation = Quaternion.Euler(mouseY, mouseX, 0);
                Quaternion rotation = Quaternion.Euler(0, mouseX, 0);
                // Slerp by rate times deltaTime eases the body toward the yaw. For example, rate 5
                // at 60 fps covers about 8% of the remaining angle each frame.
                player.rotation = Quaternion.Slerp(player.rotation, rotation, playerSpeedRotation * Time.deltaTime);
            }

        }

        private void MouseXYGets()
        {
            mouseX += Input.GetAxis("Mouse X") * characterActions.RotationSpeed;
            mouseY -= Input.GetAxis("Mouse Y") * characterActions.RotationSpeed;
        }

    }

}
