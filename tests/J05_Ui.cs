using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Scene pieces for the menu tests (issue 5): UI objects as the Unity scenes hold them, blank art.
static class J05
{
    public static int Active => SceneManager.GetActiveScene().buildIndex;

    /// <summary>A UI object (RectTransform) under <paramref name="parent"/>, a GameObject or a component.</summary>
    public static GameObject Go(string name, Object parent = null)
    {
        var go = new GameObject(name);
        go.AddComponent<RectTransform>();
        Transform p = parent is GameObject g ? g.transform : (parent as Component)?.transform;
        if (p != null) go.transform.SetParent(p, false);
        return go;
    }

    public static Image Img(string name, Object parent = null) => Go(name, parent).AddComponent<Image>();
    public static Text Txt(string name, Object parent = null) => Go(name, parent).AddComponent<Text>();
    public static Sprite Art() => Sprite.Create(new Texture2D(1, 1, TextureFormat.RGB24, false), new Rect(0, 0, 1, 1), Vector2.zero);

    /// <summary>A key pressed for one frame and released the next.</summary>
    public static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        UnityHost.Step();
        Input.SetKey(key, false);
        UnityHost.Step();
    }

    /// <summary>Plays build <paramref name="build"/> on a difficulty, picks up stars and wins it through
    /// Win_Debug, then leaves it, so ProgressManager saves the progress as a played sector does.</summary>
    public static void Win(int build, int difficulty, int stars)
    {
        GlobalPrefs.Instance.GlobalDifficult = difficulty;
        Win_Debug win = null;
        UnityHost.AddScene(build, "Sector", () =>
        {
            new GameObject("ProgressManager").AddComponent<ProgressManager>();
            win = new GameObject("Win_Debug").AddComponent<Win_Debug>();
        });
        UnityHost.Start(build);
        UnityHost.Step();
        for (int i = 0; i < stars; i++) EventManager.OnPickUpStar(Vector3.zero);
        win.Win(stars);
        UnityHost.AddScene(1, "Empty", () => { });
        SceneManager.LoadScene(1);
        UnityHost.Step();
    }
}
