// Stand-in for Unity's scene manager: a scene loads at the end of the frame, built by the start.
using System;

namespace UnityEngine.SceneManagement;

public struct Scene { public int buildIndex; }

public static class SceneManager
{
    internal static Action<int> build;
    static int active, next = -1;
    public static void LoadScene(int sceneBuildIndex) => next = sceneBuildIndex;
    public static Scene GetActiveScene() => new Scene { buildIndex = active };

    internal static void Load()
    {
        if (next < 0) return;
        GameObject.all.RemoveAll(g => !g.kept);
        active = next;
        next = -1;
        build(active);
    }
}
