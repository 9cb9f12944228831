/*
 * Checks the level's behaviour along the same path the program takes. Each test gets a new Level,
 * which reopens scene 0, then feeds input lines through Run. It reads the shared data assets,
 * scene objects and console output. Parallel runs are switched off because Engine, Input and the
 * scene are static and shared by every test. Each frame is 0.02 s, so frame counts stand for
 * times, such as 25 frames for half a second.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProjectAsteroid.Tests
{
    public class JobTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so this field gives every test a freshly built
        /// scene and new data assets.
        /// </summary>
        private readonly Level level = new Level();

        private CharacterActionsData Actions => level.Actions;

        [Fact]
        public void KeysSetMoveFlagsAndFire1TurnsFireEnergyOnUntilReleased()
        {
            // W alone sets MoveForward, and W with S clears both, so opposite keys cancel. Fire1
            // held for two frames keeps FireEnergy on, and an empty line releases it.
            Run("W");
            Assert.True(Actions.MoveForward);
            Run("W S");
            Assert.False(Actions.MoveForward || Actions.MoveBack);
            Run("Fire1", 2);
            Assert.True(Actions.FireEnergy);
            Run("");
            Assert.False(Actions.FireEnergy);
        }

        [Fact]
        public void AAndDCancelAndJumpAndDodgeLastOnlyTheFramePressed()
        {
            // Jump and Dodge are set on the first frame and go off on the second while the same
            // keys stay held, so they follow presses. Crouch follows the held key, and A with D
            // cancels as W with S does.
            Run("A D Space LeftShift C");
            Assert.True(!Actions.MoveLeft && !Actions.MoveRight && Actions.Jump && Actions.Dodge && Actions.Crouch);
            Run("A D Space LeftShift C");
            Assert.True(!Actions.Jump && !Actions.Dodge && Actions.Crouch);
            Run("A");
            Assert.True(Actions.MoveLeft && !Actions.Crouch);
        }

        [Fact]
        public void MouseTurnsThePivotThatTheCameraLooksAt()
        {
            // A mouse move of 5 on each axis gives 10 degrees of yaw and pitch, twice the input,
            // matching RotationSpeed 2 in Level. MouseY -5 gives a positive pitch because Pitch
            // counts looking down as positive.
            Run("MouseX=5 MouseY=-5");
            Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
            Assert.False(Cursor.visible);
            Assert.Equal(10, Program.Yaw(level.Pivot.forward), 3);
            Assert.Equal(10, Program.Pitch(level.Pivot.forward), 3);
            Transform camera = Object.FindObjectsOfType<CharacterCameraController>()[0].transform;
            Vector3 toPivot = level.Pivot.position - camera.position;
            // The camera faces the pivot: its forward minus the unit vector toward the pivot has a
            // length near 0.
            Assert.Equal(0, (camera.forward - toPivot * (1 / toPivot.magnitude)).magnitude, 3);
        }

        [Fact]
        public void PitchStopsAtItsClampsAndThePlayerTurnsOnlyWhileMoving()
        {
            // At twice the input, -100 would give 200 degrees, but pitch stops at the positive
            // clamp of 60; 100 the other way stops at -40.
            Run("MouseY=-100");
            Assert.Equal(60, Program.Pitch(level.Pivot.forward), 3);
            Run("MouseY=100");
            Assert.Equal(-40, Program.Pitch(level.Pivot.forward), 3);
            // Ten frames of MouseX 4.5 turn the pivot by 4.5 × 2 × 10 = 90 degrees, yet the
            // player's heading stays 0. After 50 frames with W held, the heading reaches that 90.
            Run("MouseX=4.5", 10);
            Assert.Equal(0, Program.Yaw(level.Player.transform.forward), 3);
            Run("W", 50);
            Assert.Equal(90, Program.Yaw(level.Player.transform.forward), 2);
        }

        [Fact]
        public void ProbesSurroundTheCapsuleAndFindGroundAndCeiling()
        {
            Run("");
            CharacterRayCast probes = level.Player.GetComponent<CharacterRayCast>();
            // After one frame there are 16 probes below and 7 above, each parented to the player.
            Assert.Equal(16, probes.bottomSpheres.Count);
            Assert.Equal(7, probes.topSpheres.Count);
            Assert.All(probes.bottomSpheres.Concat(probes.topSpheres), s => Assert.Same(level.Player.transform, s.transform.parent));
            Assert.True(Actions.IsGrounded && !Actions.IsCeiling);
            // Twelve more frames later the ceiling is detected.
            Run("", 12);
            Assert.True(Actions.IsCeiling);
        }

        [Fact]
        public void ProbesSeeOnlyTheGroundLayerWithinTheirDistancesAndGizmosShowHits()
        {
            Run("");
            string drawn = Capture(Engine.DrawGizmos);
            // The gizmo output holds the red colour text 16 times and the green 7 times, as many
            // as the probes below and above.
            Assert.Equal(16, drawn.Split("RGBA(1, 0, 0, 1)").Length - 1);
            Assert.Equal(7, drawn.Split("RGBA(0, 1, 0, 1)").Length - 1);
            Run("", 12);
            Transform ceiling = Object.FindObjectsOfType<Transform>().Single(t => t.gameObject.name == "Ceiling");
            // Layer 0 falls outside the mask 1 << 8, so with both objects moved to it the probes
            // report neither ground nor ceiling.
            level.MovingPlatform.layer = ceiling.gameObject.layer = 0;
            Run("");
            Assert.False(Actions.IsGrounded || Actions.IsCeiling);
            level.MovingPlatform.layer = ceiling.gameObject.layer = Level.GroundLayer;
            // Back on layer 8, raising the player by 0.15 and the ceiling by 0.5 puts both past
            // the probe distances, so again neither is found.
            level.Player.transform.position = level.Player.transform.position + Vector3.up * 0.15f;
            ceiling.position = ceiling.position + Vector3.up * 0.5f;
            Run("");
            Assert.False(Actions.IsGrounded || Actions.IsCeiling);
        }

        [Fact]
        public void DamageLowersHealthAndDeathReloadsTheScene()
        {
            Run("");
            GameObject player = level.Player;
            Assert.Equal(100, level.Stats.Health);
            // 30 damage from 100 leaves 70, which is the only console output during that frame.
            Assert.Equal("70", Capture(() => Run("Damage=30")).Trim());
            Assert.Same(player, level.Player);
            // The remaining 70 must reload the scene, which shows in Build having made a new
            // Player. Stats, made once in Level, reads 100 again a frame later.
            Run("Damage=70");
            Assert.NotSame(player, level.Player);
            Run("");
            Assert.Equal(100, level.Stats.Health);
        }

        [Fact]
        public void GroundRefillsPlatformsAndTheMovingPlatformCarriesThePlayerUntilItLeaves()
        {
            // After five frames the player stands on the moving platform. Its charges are back at
            // 2, it is parented to the platform, and it has been carried to x -0.4.
            Run("", 5);
            Assert.Equal(2, level.Abilities.CurrentNumPlatform);
            Assert.Same(level.MovingPlatform.transform, level.Player.transform.parent);
            Assert.Equal(-0.4f, level.Player.transform.position.x, 3);
            // Lifting the player one unit clears the parent on the next frame. Its x then stays
            // put while the platform keeps moving.
            level.Player.transform.position = level.Player.transform.position + Vector3.up;
            Run("");
            Assert.Null(level.Player.transform.parent);
            float x = level.Player.transform.position.x;
            Run("", 2);
            Assert.Equal(x, level.Player.transform.position.x);
        }

        [Fact]
        public void ShotsFlyAtTheAimAndDestroyTheEnemy()
        {
            // Holding Fire1 for three frames leaves three shots. Ten more frames must bring them
            // to the enemy at z 4 and remove it.
            Run("Fire1", 3);
            Assert.Equal(3, Object.FindObjectsOfType<EnergyProjectile>().Length);
            Run("", 10);
            Assert.Empty(Object.FindObjectsOfType<ProtoEnemy>());
        }

        [Fact]
        public void ShotsSpareUntaggedObjectsAndAreGoneHalfASecondAfterTheirFirstFrame()
        {
            level.Enemy.tag = "Untagged";
            // A shot made during a frame's Update first runs in the next frame. After 26 frames
            // (0.52 s) the shot is still there, and frame 27 (0.54 s) removes it, half a second
            // after its first frame. Engine's 1e-6 tolerance absorbs the float drift in the summed
            // time.
            Run("Fire1");
            Run("", 25);
            Assert.Single(Object.FindObjectsOfType<EnergyProjectile>());
            Run("");
            Assert.Empty(Object.FindObjectsOfType<EnergyProjectile>());
            Assert.Single(Object.FindObjectsOfType<ProtoEnemy>());
        }

        [Fact]
        public void PlatformJumpPlacesAPlatformAtThePlayerAndTakesOne()
        {
            Run("");
            Vector3 at = level.Player.transform.position;
            Run("PlatformJump");
            // The new platform sits at the player's position, compared as printed to two decimals,
            // and one of the two charges is used.
            Assert.Equal(at.ToString(), Platforms().Single().position.ToString());
            Assert.Equal(1, level.Abilities.CurrentNumPlatform);
        }

        [Fact]
        public void NoPlatformWithoutChargesAndPlacedOnesGoAfterThreeSeconds()
        {
            Run("");
            // The third jump has no charge, so only two platforms appear. They are placed before
            // frames 2 and 3, at engine times 0.02 and 0.04. After 150 frames (3.00 s) both
            // remain, and frame 151 (3.02 s) removes the first.
            Run("PlatformJump", 3);
            Assert.Equal(2, Platforms().Length);
            Assert.Equal(0, level.Abilities.CurrentNumPlatform);
            Run("", 146);
            Assert.Equal(2, Platforms().Length);
            Run("");
            Assert.Single(Platforms());
        }

        [Fact]
        public void PlatformsGoBackAndForthAndTurnAtTheirRates()
        {
            // 100 frames make 2 s. The moving platform's x spans about -2 to 2, its
            // platformHorizontalDistance, with 0.11 of slack for frame steps. PlatformFlip at 45
            // degrees a second reaches a roll of 90, and Rotato must end at 60.
            float[] xs = Enumerable.Range(0, 100).Select(_ =>
            {
                Run("");
                return level.MovingPlatform.transform.position.x;
            }).ToArray();
            Assert.InRange(xs.Min(), -2.11f, -1.99f);
            Assert.InRange(xs.Max(), 1.99f, 2.11f);
            Assert.Equal(90, Program.Roll(level.Flip.transform), 2);
            Assert.Equal(60, Program.Roll(level.Rotator.transform), 2);
        }

        [Fact]
        public void ShrinkAndResetSetTheCapsuleHeightAndCentre()
        {
            CapsuleCollider capsule = level.Player.GetComponent<CapsuleCollider>();
            Actions.ShrinkCapsuleCollider(capsule);
            // The values come from Level: shrinking gives height 1 and centre y -0.5, and
            // resetting gives height 2 and centre y 0.
            Assert.Equal((1f, -0.5f), (capsule.height, capsule.center.y));
            Actions.ResetCapsuleCollider(capsule);
            Assert.Equal((2f, 0f), (capsule.height, capsule.center.y));
        }

        [Fact]
        public void DataAssetsComeFromTheCreateMenu()
        {
            Type[] assets = { typeof(CharacterActionsData), typeof(CharacterAbilities), typeof(CharacterStats), typeof(EnemyData) };
            // Menu names are compared exactly, including the space in "Character/ Stats".
            Assert.Equal(new[] { "Character/Actions data", "Character/Abilities Data", "Character/ Stats", "NPC/Enemy" },
                assets.Select(t => t.GetCustomAttribute<CreateAssetMenuAttribute>().menuName));
            Assert.All(assets, t => Assert.True(t.IsSubclassOf(typeof(ScriptableObject))));
        }

        /// <summary>
        /// Repeats the same line every frame, so its keys stay held and key-down checks are true
        /// only on the first of those frames.
        /// </summary>
        private void Run(string line, int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Program.Step(level, line);
            }
        }

        private Transform[] Platforms() => Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.name == "Platform(Clone)").ToArray();

        /// <summary>
        /// Swaps Console.Out for a string buffer while the action runs and returns everything
        /// written to it.
        /// </summary>
        private static string Capture(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter written = new StringWriter();
            Console.SetOut(written);
            action();
            Console.SetOut(console);
            return written.ToString();
        }
    }
}
