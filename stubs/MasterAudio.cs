// Stand-in for the Master Audio plug-in: no sound is heard; it keeps the names of the sounds
// now playing and writes each play and each stop as one line to the console.
using System;
using System.Collections.Generic;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        private static readonly List<string> Playing = new List<string>();

        public static IReadOnlyList<string> SoundsPlaying => Playing;

        public static void PlaySound(string sType)
        {
            Play(sType);
        }

        public static void PlaySoundAndForget(string sType)
        {
            Play(sType);
        }

        public static void StopAllOfSound(string sType)
        {
            Playing.RemoveAll(s => s == sType);
            Console.WriteLine("[MasterAudio] stop " + sType);
        }

        /// <summary>
        /// The scene's Master Audio goes with the scene.
        /// </summary>
        internal static void Clear()
        {
            Playing.Clear();
        }

        private static void Play(string sType)
        {
            if (!Playing.Contains(sType)) Playing.Add(sType);
            Console.WriteLine("[MasterAudio] play " + sType);
        }
    }
}
