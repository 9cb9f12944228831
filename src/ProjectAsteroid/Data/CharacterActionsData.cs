/*
 * Shared asset linking the character components. KeyboardInput writes the movement, action and
 * fire flags, CharacterRayCast writes the ground and ceiling results, and the camera controller
 * and PowerSphere read them each frame. It also stores tuning values for speed, jumping, dodging,
 * the camera and capsule resizing, plus two helpers that set a capsule collider's height and
 * vertical center. Every object referencing the asset sees the same values.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    [CreateAssetMenu(fileName = "ActionsData", menuName = "Character/Actions data")]
    public class CharacterActionsData : ScriptableObject
    {

        /// <summary>
        /// The movement flags, crouch and dodge are not serialized, so they are not stored in the
        /// asset and start false when it loads.
        /// </summary>
        private bool moveForward;
        private bool moveBack;
        private bool moveRight;
        private bool moveLeft;
        /// <summary>
        /// Jump is serialized, unlike crouch and dodge, so it appears in the inspector even though
        /// KeyboardInput overwrites it every frame.
        /// </summary>
        [SerializeField]
        private bool jump;
        private bool crouch;
        private bool dodge;

        [Header("Movement Speed")]
        [SerializeField]
        private float moveSpeed;
        [SerializeField]
        private float crouchMoveSpeed;

        [Header("Jumping")]
        [SerializeField]
        private float jumpForce;
        [SerializeField]
        private float jumpAirControl;
        [SerializeField]
        private float lowJumpMultiplier;
        [SerializeField]
        private float fallMultiplier;
        [SerializeField]
        private float maxJumps;
        [SerializeField]
        private float currentJumps;

        [Header("Dodge/Dash")]
        [SerializeField]
        private float dodgeForce;
        [SerializeField]
        private float dodgeActionTimer;
        /// <summary>
        /// Appears under the Dodge/Dash header because a header groups every field that follows it.
        /// It holds the Fire1 state that KeyboardInput writes and PowerSphere reads.
        /// </summary>
        [SerializeField]
        private bool fireEnergy;





        [Header("Camera Settings")]
        [SerializeField]
        private float rotationSpeed;
        /// <summary>
        /// Pitch limits in degrees applied to the accumulated mouse Y; the camera controller copies
        /// them once at Start.
        /// </summary>
        [SerializeField]
        private float cameraYAxisNegativeClamp;
        [SerializeField]
        private float cameraYAxisPositiveClamp;
        /// <summary>
        /// Rate for slerping the body toward the camera yaw, scaled by deltaTime; copied once at
        /// the camera's Start.
        /// </summary>
        [SerializeField]
        private float playerSpeedRotation;



        [Header("Raycast")]
        [SerializeField]
        private bool isGrounded;
        [SerializeField]
        private bool isCeiling;
        /// <summary>
        /// Ray lengths from the marker objects; CharacterRayCast copies them once in Awake.
        /// </summary>
        [SerializeField]
        private float groundDistance;
        [SerializeField]
        private float ceilingDistance;

        [Header("Capsule Collider settings")]
        [SerializeField]
        private float capsuleResetCenter;
        [SerializeField]
        private float capsuleResetHeight;
        [SerializeField]
        private float capsuleShrinkCenter;
        [SerializeField]
        private float capsuleShrinkHeight;

        #region Movement Boolean Parameters
        public bool MoveForward { get => moveForward; set => moveForward = value; }
        public bool MoveBack { get => moveBack; set => moveBack = value; }
        public bool MoveRight { get => moveRight; set => moveRight = value; }
        public bool MoveLeft { get => moveLeft; set => moveLeft = value; }
        #endregion

        #region Actions Boolean Parameters
        /// <summary>
        /// Plain wrappers with no validation, so any script can set any value.
        /// </summary>
        public bool Jump { get => jump; set => jump = value; }
        public bool Crouch { get => crouch; set => crouch = value; }
        public bool Dodge { get => dodge; set => dodge = value; }

        #endregion

        #region Movement Speed Parameters
        public float MoveSpeed { get => moveSpeed; set => moveSpeed = value; }
        public float CrouchMoveSpeed { get => crouchMoveSpeed; set => crouchMoveSpeed = value; }

        #endregion

        #region Jump Parameters
        public float JumpForce { get => jumpForce; set => jumpForce = value; }
        public float JumpAirControl { get => jumpAirControl; set => jumpAirControl = value; }
        public float LowJumpMultiplier { get => lowJumpMultiplier; set => lowJumpMultiplier = value; }
        public float FallMultiplier { get => fallMultiplier; set => fallMultiplier = value; }
        public float MaxJumps { get => maxJumps; set => maxJumps = value; }
        public float CurrentJumps { get => currentJumps; set => currentJumps = value; }
        #endregion

        #region Dodge/Dash Parameters
        public float DodgeForce { get => dodgeForce; set => dodgeForce = value; }
        public float DodgeActionTimer { get => dodgeActionTimer; set => dodgeActionTimer = value; }
        public bool FireEnergy { get => fireEnergy; set => fireEnergy = value; }
        #endregion

        #region Player Preferences
       
        public float RotationSpeed { get => rotationSpeed; set => rotationSpeed = value; }
        public float CameraYAxisNegativeClamp { get => cameraYAxisNegativeClamp; set => cameraYAxisNegativeClamp = value; }
        public float CameraYAxisPositiveClamp { get => cameraYAxisPositiveClamp; set => cameraYAxisPositiveClamp = value; }
        public float PlayerSpeedRotation { get => playerSpeedRotation; set => playerSpeedRotation = value; }
        #endregion

        #region RayCasting Booleans
        public bool IsGrounded { get => isGrounded; set => isGrounded = value; }
        public bool IsCeiling { get => isCeiling; set => isCeiling = value; }
        #endregion

        #region RayCasting Floats
        public float GroundDistance { get => groundDistance; set => groundDistance = value; }
        public float CeilingDistance { get => ceilingDistance; set => ceilingDistance = value; }
        #endregion

        #region Capsule Collider Values
        public float CapsuleResetCenter { get => capsuleResetCenter; set => capsuleResetCenter = value; }
        public float CapsuleResetHeight { get => capsuleResetHeight; set => capsuleResetHeight = value; }
        public float CapsuleShrinkCenter { get => capsuleShrinkCenter; set => capsuleShrinkCenter = value; }
        public float CapsuleShrinkHeight { get => capsuleShrinkHeight; set => capsuleShrinkHeight = value; }
        #endregion

        /// <summary>
        /// Sets the height and only the Y of the center, keeping its X and Z. The whole Vector3 is
        /// reassigned because center is a struct property.
        /// </summary>
        public void ResetCapsuleCollider(CapsuleCollider capsuleCollider)
        {
            capsuleCollider.height = capsuleResetHeight;
            capsuleCollider.center = new Vector3(capsuleCollider.center.x, capsuleResetCenter, capsuleCollider.center.z);
        }

        /// <summary>
        /// Same pattern with the shrink values. For example, height 1 with center 0.5 puts the
        /// capsule's bottom at local y 0.
        /// </summary>
        public void ShrinkCapsuleCollider(CapsuleCollider capsuleCollider)
        {
            capsuleCollider.height = capsuleShrinkHeight;
            capsuleCollider.center = new Vector3(capsuleCollider.center.x, capsuleShrinkCenter, capsuleCollider.center.z);
        }

    }
}
