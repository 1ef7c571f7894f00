// Stand-in for the Unity engine, written from the scripts' calls: not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    private static string next;

    public static void LoadScene(string sceneName)
    {
        next = sceneName;
    }

    // At the end of the frame: every object goes, and the scene's builder (if any) makes the new ones.
    internal static void Apply()
    {
        if (next != null)
        {
            Engine.log.Add("load scene " + next);
            Engine.objects.Clear();
            if (scenes.TryGetValue(next, out Action build))
            {
                build();
            }
            next = null;
        }
    }
}
