// Stand-in for Dark Tonic's Master Audio: the four static calls the game makes. There is no audio
// here; each call is printed to the console and recorded in Calls so that runs and tests can see
// which sounds the game asked for.

using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class MasterAudio
{
    /// <summary>Every call made, in order: (method name, sound or group name).</summary>
    public static readonly List<(string Call, string Group)> Calls = new List<(string Call, string Group)>();

    public static void PlaySoundAndForget(string sType)
    {
        Record("PlaySoundAndForget", sType, null);
    }

    public static void PauseSoundGroup(string sType)
    {
        Record("PauseSoundGroup", sType, null);
    }

    public static void UnpauseSoundGroup(string sType)
    {
        Record("UnpauseSoundGroup", sType, null);
    }

    public static void FadeOutAllOfSound(string sType, float fadeTime)
    {
        Record("FadeOutAllOfSound", sType, fadeTime.ToString(CultureInfo.InvariantCulture));
    }

    private static void Record(string call, string group, string extra)
    {
        Calls.Add((call, group));
        Debug.Log("[MasterAudio] " + call + " " + group + (extra == null ? "" : " " + extra));
    }
}
