/*
 * Plays the embedded Bell_04 sound asynchronously through one shared SoundPlayer. A sound already
 * playing is stopped first, so each call starts it over.
 */
using System.IO;
using System.Media;

namespace Kolokolchik
{
    public class Winmm
    {
        private static SoundPlayer mediaSoundPlayer = new SoundPlayer();

        public static void PlayWavResource()
        {
            mediaSoundPlayer.Stop();
            mediaSoundPlayer.Stream = Properties.Resources.Bell_04;
            mediaSoundPlayer.Play();
        }


    }
}
