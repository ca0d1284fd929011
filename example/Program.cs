using System;
using System.Globalization;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Plays the game from typed commands, one a line: a key and how long to hold it (one frame
    /// when no time is given), e.g. "right 1.5", "up", "submit", or "wait 2".
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var scene = new GameScene();
            Host.Frame();
            Console.WriteLine(scene.Describe());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0) continue;
                Console.WriteLine("> " + line);
                if (Run(line)) Console.WriteLine(scene.Describe());
                else Console.WriteLine("unknown command (right, left, up, down, submit or wait, then seconds)");
            }
        }

        /// <summary>
        /// Holds the command's key for the time given, then lets it go; false for an unknown
        /// command.
        /// </summary>
        public static bool Run(string line)
        {
            var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var seconds = parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : Host.FrameTime;
            string axis;
            float value = 1f;
            switch (parts[0])
            {
                case "right": axis = "Horizontal"; break;
                case "left": axis = "Horizontal"; value = -1f; break;
                case "up": axis = "Vertical"; break;
                case "down": axis = "Vertical"; value = -1f; break;
                case "submit": axis = "Submit"; break;
                case "wait": axis = null; break;
                default: return false;
            }
            if (axis != null) Input.SetAxis(axis, value);
            for (int frame = 0; frame < Math.Max(1, (int)Math.Round(seconds / Host.FrameTime)); frame++) Host.Frame();
            if (axis != null) Input.SetAxis(axis, 0f);
            return true;
        }
    }
}
