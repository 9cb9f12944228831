// Stands in for the Unity engine: input that the host feeds before each frame, the cursor, time and the console.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A,
        C,
        D,
        S,
        W,
        Space,
        LeftShift
    }

    public static class Input
    {
        private static HashSet<string> held = new HashSet<string>(), previous = new HashSet<string>();
        private static float mouseX, mouseY;

        public static void Feed(IEnumerable<string> keysAndButtons, float mouseXAxis, float mouseYAxis)
        {
            held = new HashSet<string>(keysAndButtons);
            mouseX = mouseXAxis;
            mouseY = mouseYAxis;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
        /// <summary>
        /// Names match the fed words as they are; Unity looks button names up among the Input
        /// Manager's virtual buttons.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !previous.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => !held.Contains(buttonName) && previous.Contains(buttonName);

        public static float GetAxis(string axisName)
        {
            return axisName switch
            {
                "Mouse X" => mouseX,
                "Mouse Y" => mouseY,
                _ => throw new ArgumentException("Input Axis " + axisName + " is not setup.")
            };
        }

        internal static void EndFrame()
        {
            previous = held;
        }

        internal static void Clear()
        {
            Feed(new string[0], 0, 0);
            EndFrame();
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
            // Prints a line to the console here; Unity draws the ray in the Scene view and prints
            // nothing.
            Console.WriteLine($"DrawRay {start} {dir} {color}");
        }
    }
}
