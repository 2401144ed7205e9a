// Stand-in for the audio toolkit's AudioController: there is no sound device, so each clip's name
// is printed.
using UnityEngine;

public static class AudioController
{
    public static void Play(string audioID) { Engine.Print("audio: " + audioID); }
    public static void PlayMusic(string audioID) { Engine.Print("music: " + audioID); }
}
