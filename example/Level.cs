/*
 * Sets up the character's data assets and three template objects once, then registers Build as
 * scene 0 and opens it. Engine runs Build with scene building switched on, so every GameObject
 * made inside Build joins the scene. Build wires up the player, the camera pivot and camera, the
 * power sphere, the moving and turning platforms, the ceiling and the enemy. It hands them the
 * shared Actions, Abilities and Stats instances and the templates. A later reload of scene 0 runs
 * Build again and replaces Player, Animator, Pivot and the other scene properties, while the
 * instances made in the constructor are kept.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    public class Level
    {
        /// <summary>
        /// Probes use the mask 1 &lt;&lt; 8 = 256, so only objects put on this layer count as
        /// ground or ceiling for them.
        /// </summary>
        public const int GroundLayer = 8;

        /// <summary>
        /// These are field initialisers, so they run before any scene build and Engine leaves these
        /// objects out of the scene. They serve as templates: Program counts copies of the platform
        /// under the name "Platform(Clone)", which Instantiate gives them.
        /// </summary>
        private readonly GameObject edgeSphere = new GameObject("EdgeSphere");
        private readonly GameObject energy = new GameObject("Energy");
        private readonly GameObject platform = new GameObject("Platform");

        public Level()
        {
            // These values are set in code rather than loaded from an asset. The tests rely on
            // them: a clamp of -40 and 60 degrees for camera pitch, and 2 as the factor between
            // mouse input and degrees of turn.
            Actions = ScriptableObject.CreateInstance<CharacterActionsData>();
            Actions.RotationSpeed = 2;
            Actions.CameraYAxisNegativeClamp = -40;
            Actions.CameraYAxisPositiveClamp = 60;
            Actions.PlayerSpeedRotation = 10;
            Actions.GroundDistance = 0.2f;
            Actions.CeilingDistance = 1;
            Actions.CapsuleResetHeight = 2;
            Actions.CapsuleShrinkCenter = -0.5f;
            Actions.CapsuleShrinkHeight = 1;
            Abilities = ScriptableObject.CreateInstance<CharacterAbilities>();
            // Two platform charges, which the tests see used up after two platform jumps.
            Abilities.MaxNumPlatform = 2;
            Stats = ScriptableObject.CreateInstance<CharacterStats>();

            energy.AddComponent<EnergyProjectile>();
            // The Rigidbody lets Engine move each shot by its velocity every frame. The trigger
            // collider makes contacts send OnTriggerEnter rather than OnCollisionEnter.
            energy.AddComponent<Rigidbody>();
            BoxCollider energyCollider = energy.AddComponent<BoxCollider>();
            energyCollider.isTrigger = true;
            energyCollider.size = new Vector3(0.2f, 0.2f, 0.2f);
            platform.AddComponent<BoxCollider>().size = new Vector3(2, 0.2f, 2);

            // Opening runs Build at once, inside Engine's scene load. A new Level replaces the
            // scene 0 entry, so building another Level resets the scene.
            Engine.AddScene(0, Build);
            Engine.Open(0);
        }

        public CharacterActionsData Actions { get; }
        public CharacterAbilities Abilities { get; }
        public CharacterStats Stats { get; }
        /// <summary>
        /// Reassigned by every run of Build, so after a reload these point at the new scene's
        /// objects.
        /// </summary>
        public GameObject Player { get; private set; }
        public Animator Animator { get; private set; }
        public Transform Pivot { get; private set; }
        public GameObject MovingPlatform { get; private set; }
        public GameObject Enemy { get; private set; }
        public GameObject Flip { get; private set; }
        public GameObject Rotator { get; private set; }

        private void Build()
        {
            MovingPlatform = new GameObject("MovingPlatform") { tag = "Ground", layer = GroundLayer };
            MovingPlatform.AddComponent<BoxCollider>().size = new Vector3(3, 1, 3);
            // Set writes the named private field by reflection and throws MissingFieldException if
            // the name does not exist on the component.
            MovingPlatform.AddComponent<PlatformHorizontal>().Set("platformSpeed", 5f).Set("platformHorizontalDistance", 2f);

            GameObject ceiling = new GameObject("Ceiling") { layer = GroundLayer };
            // The box spans x -3.5 to -1.5 and y 2.8 to 3.3, above and to one side of the player's
            // start at x 0.
            ceiling.transform.position = new Vector3(-2.5f, 3.05f, 0);
            ceiling.AddComponent<BoxCollider>().size = new Vector3(2, 0.5f, 3);

            Player = new GameObject("Player");
            // The default capsule is 2 high, so its bounds run from y 0.5 to 2.5. The top of the
            // moving platform is at 0.5, and bounds that touch count as a contact.
            Player.transform.position = new Vector3(0, 1.5f, 0);
            Player.AddComponent<CapsuleCollider>();
            CharacterController controller = Player.AddComponent<CharacterController>();
            controller.characterAbilities = Abilities;
            controller.characterStats = Stats;
            // The (LayerMask) cast is needed because Set stores the object as given, and the field
            // expects a LayerMask rather than an int.
            Player.AddComponent<CharacterRayCast>().Set("raycastEdgeSphere", edgeSphere).Set("layerMaskGround", (LayerMask)(1 << GroundLayer)).Set("characterActions", Actions);
            Player.AddComponent<KeyboardInput>().Set("actionsData", Actions);
            CharacterStatePlatformJump platformJump = ScriptableObject.CreateInstance<CharacterStatePlatformJump>();
            platformJump.platform = platform;
            platformJump.characterAbilities = Abilities;
            Animator = Player.AddComponent<Animator>();
            // Program's "PlatformJump" word plays this state, which calls into platformJump with
            // the shared Abilities.
            Animator.AddState("PlatformJump", platformJump);

            Pivot = new GameObject("CameraPivot").transform;
            Pivot.position = new Vector3(0, 2.5f, 0);
            GameObject camera = new GameObject("Camera");
            camera.transform.position = new Vector3(0, 3.5f, -4);
            // The position is set before parenting, and the parent setter keeps world position.
            // The camera stays at (0, 3.5, -4), which is (0, 1, -4) from the pivot, and it swings
            // round the pivot as the pivot turns.
            camera.transform.parent = Pivot;
            CharacterCameraController cameraController = camera.AddComponent<CharacterCameraController>().Set("characterActions", Actions);
            cameraController.target = Pivot;
            cameraController.player = Player.transform;

            GameObject powerSphere = new GameObject("PowerSphere");
            powerSphere.transform.position = Player.transform.position;
            // Placing the sphere at the player first gives it a local offset of zero, so it
            // follows the player's position exactly.
            powerSphere.transform.parent = Player.transform;
            powerSphere.AddComponent<PowerSphere>().Set("characterActionsData", Actions).Set("energy", energy).Set("target", Pivot.gameObject);

            Flip = new GameObject("PlatformFlip");
            Flip.transform.position = new Vector3(6, 0, 0);
            Flip.AddComponent<PlatformFlip>().Set("platformRotateSpeed", 45f);
            // The object name "Rotato" matches its component type.
            Rotator = new GameObject("Rotato");
            Rotator.transform.position = new Vector3(-6, 0, 0);
            Rotator.AddComponent<Rotato>();

            // The "Enemy" tag is what the shot tests change to spare the enemy.
            Enemy = new GameObject("ProtoEnemy") { tag = "Enemy" };
            Enemy.transform.position = new Vector3(0, 1.5f, 4);
            Enemy.AddComponent<ProtoEnemy>();
            Enemy.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
        }
    }
}
