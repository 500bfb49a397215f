/*
 * Provides static sound entry points whose bodies are empty, so each call returns without effect.
 */
using Microsoft.Xna.Framework;

namespace OpenSea
{
    class Sound
    {
        public static void PlaySound(string soundName)
        {
        }

        public static void PauseSound()
        {
        }

        public static void Resume()
        {
        }
    }
}
