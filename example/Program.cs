/*
 * Drives the level from standard input, one line per frame. Step turns a line's words into mouse
 * axes, damage, a platform-jump state change and held key names. It feeds these to Input and
 * advances the engine by 0.02 s. Describe then prints one status line for that frame. Once input
 * ends, gizmos are drawn once. Yaw, Pitch and Roll turn directions into degrees for that line and
 * for the tests.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ProjectAsteroid
{
    public static class Program
    {
        public static void Main()
        {
            // Interpolated numbers such as {x:F0} use the current culture, so this keeps a '.' as
            // the decimal point whatever the machine's settings.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Level level = new Level();
            string line;
            // Frames are counted from 1, and the loop ends when ReadLine returns null at end of
            // input.
            for (int frame = 1; (line = Console.ReadLine()) != null; frame++)
            {
                Step(level, line);
                Console.WriteLine(Describe(level, frame));
            }

            Engine.DrawGizmos();
        }

        public static void Step(Level level, string line)
        {
            List<string> held = new List<string>();
            float mouseX = 0, mouseY = 0;
            // For "W Fire1 MouseX=5 Damage=30", held becomes [W, Fire1], mouseX is 5, mouseY stays
            // 0, and DealDamage(30) is called before the frame runs.
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = word.Split('=');
                switch (pair[0])
                {
                    case "MouseX":
                        mouseX = float.Parse(pair[1], CultureInfo.InvariantCulture);
                        break;
                    case "MouseY":
                        mouseY = float.Parse(pair[1], CultureInfo.InvariantCulture);
                        break;
                    case "Damage":
                        level.Stats.DealDamage(int.Parse(pair[1]));
                        break;
                    case "PlatformJump":
                        // The state is played before Engine.Frame, so in the Animator stub its
                        // enter callback runs ahead of this frame's updates.
                        level.Animator.Play("PlatformJump");
                        break;
                    default:
                        // Any other word is kept whole as a held key or button name, including an
                        // unknown name=value pair such as "X=1".
                        held.Add(word);
                        break;
                }
            }

            // Input must be fed first so components read this line's keys during Update.
            // Engine.Frame then stores them as the previous frame's keys for the key-down checks.
            Input.Feed(held, mouseX, mouseY);
            Engine.Frame(0.02f);
        }

        private static string Describe(Level level, int frame)
        {
            CharacterActionsData actions = level.Actions;
            Vector3 pivot = level.Pivot.forward;
            // flags lists only the true flags, by short name and in this fixed order, for example
            // [W,Jump].
            var flags = new[] { ("W", actions.MoveForward), ("S", actions.MoveBack), ("D", actions.MoveRight), ("A", actions.MoveLeft), ("Jump", actions.Jump),
                ("Crouch", actions.Crouch), ("Dodge", actions.Dodge), ("Fire", actions.FireEnergy) };
            // Placed platforms are counted by the clone name, through each object's single
            // Transform.
            int platforms = Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == "Platform(Clone)");
            return $"{frame,3} pos {level.Player.transform.position} heading {Yaw(level.Player.transform.forward):F0} pitch {Pitch(pivot):F0} yaw {Yaw(pivot):F0}"
                + $" grounded {actions.IsGrounded} ceiling {actions.IsCeiling} flags [{string.Join(",", flags.Where(f => f.Item2).Select(f => f.Item1))}]"
                + $" platforms {level.Abilities.CurrentNumPlatform} summoned {platforms} shots {Object.FindObjectsOfType<EnergyProjectile>().Length}"
                + $" enemy {(Object.FindObjectsOfType<ProtoEnemy>().Any() ? "alive" : "gone")} health {level.Stats.Health} moving {level.MovingPlatform.transform.position.x:F2}"
                + $" flip {Roll(level.Flip.transform):F1} rotato {Roll(level.Rotator.transform):F1}";
        }

        /// <summary>
        /// Degrees turned from +z toward +x: (1, 0, 0) gives 90 and (0, 0, -1) gives 180.
        /// </summary>
        public static float Yaw(Vector3 forward) => MathF.Atan2(forward.x, forward.z) * Mathf.Rad2Deg;

        /// <summary>
        /// Looking down counts as positive, as with Euler x: a forward y of -0.5 gives asin of -30
        /// degrees, so the pitch is 30.
        /// </summary>
        public static float Pitch(Vector3 forward) => 0 - MathF.Asin(forward.y) * Mathf.Rad2Deg;

        public static float Roll(Transform platform)
        {
            // Rotates the x axis and takes its angle in the x-y plane. A 90-degree turn about z
            // moves it to (0, 1, 0), which gives 90.
            Vector3 right = platform.rotation * Vector3.right;
            return MathF.Atan2(right.y, right.x) * Mathf.Rad2Deg;
        }
    }
}
