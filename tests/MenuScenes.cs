using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Scene pieces for the menu tests: UI objects, blank art.
static class MenuScenes
{
    public static int Active => SceneManager.GetActiveScene().buildIndex;

    /// <summary>A UI object under a GameObject or a component.</summary>
    public static GameObject Go(string name, Object parent = null) => GameTest.Make<RectTransform>(name, parent).gameObject;

    public static Image Img(string name, Object parent = null) => Go(name, parent).AddComponent<Image>();
    public static Text Txt(string name, Object parent = null) => Go(name, parent).AddComponent<Text>();
    public static Sprite Art() => Sprite.Create(new Texture2D(1, 1, TextureFormat.RGB24, false), new Rect(0, 0, 1, 1), Vector2.zero);

    /// <summary>The difficulty buttons with their images and texts.</summary>
    public static DifficultButtons Buttons(GameObject parent)
    {
        var b = parent.AddComponent<DifficultButtons>();
        (b.normalButton, b.hardButton, b.insaneButton, b.normalImage, b.hardImage, b.insaneImage) = (Img("nB", parent), Img("hB", parent), Img("iB", parent), Img("n", parent), Img("h", parent), Img("i", parent));
        (b.normalText, b.hardText, b.insaneText, b.fontNormal, b.fontBold) = (Txt("nT", parent), Txt("hT", parent), Txt("iT", parent), new Font(), new Font());
        return b;
    }

    /// <summary>Wins a sector (Win_Debug) and leaves it: ProgressManager saves the progress.</summary>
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
        UnityHost.Start(1);
    }
}
