/*
 * Polls the keyboard and mouse every frame and writes movement and action flags into the shared
 * CharacterActionsData asset, which the camera controller and PowerSphere read.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    public class KeyboardInput : MonoBehaviour
    {
        [SerializeField]
        private CharacterActionsData actionsData;

        void Update()
        {
            KeyBoardMovementInput();
            MovementActions();
        }

        private void MovementActions()
        {
            // GetKeyDown is true only on the frame of the press, so Jump and Dodge last one frame,
            // while Crouch follows the held C key.
            if (Input.GetKeyDown(KeyCode.Space))
                actionsData.Jump = true;
            else
                actionsData.Jump = false;

            if (Input.GetKey(KeyCode.C))
                actionsData.Crouch = true;
            else
                actionsData.Crouch = false;

            if (Input.GetKeyDown(KeyCode.LeftShift))
                actionsData.Dodge = true;
            else
                actionsData.Dodge = false;

        }

        private void KeyBoardMovementInput()
        {
            if (Input.GetKey(KeyCode.W))
                actionsData.MoveForward = true;
            else
                actionsData.MoveForward = false;

            if (Input.GetKey(KeyCode.S))
                actionsData.MoveBack = true;
            else
                actionsData.MoveBack = false;


            if (Input.GetKey(KeyCode.D))
                actionsData.MoveRight = true;
            else
                actionsData.MoveRight = false;


            if (Input.GetKey(KeyCode.A))
                actionsData.MoveLeft = true;
            else
                actionsData.MoveLeft = false;

            // Holding opposite keys cancels both: W with S clears forward and back, and A with D
            // clears left and right.
            if (Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.S))
            {
                actionsData.MoveForward = false;
                actionsData.MoveBack = false;
            }
            if (Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.A))
            {
                actionsData.MoveLeft = false;
                actionsData.MoveRight = false;
            }

            // FireEnergy turns on at the press frame and off at the release frame. On frames in
            // between neither branch runs, so the flag stays true while Fire1 is held.
            if (Input.GetButtonDown("Fire1"))
            {
                actionsData.FireEnergy = true;
            }
            else if (Input.GetButtonUp("Fire1"))
            {
                actionsData.FireEnergy = false;
            }

        }
    }
}
