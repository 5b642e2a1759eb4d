/*
 * Flip-book animator that shows a sequence of meshes on this object's MeshFilter, one per tick.
 * Start adjusts fps through ScaleFpsToFrames, derives the tick length, caches one WaitForSeconds
 * and clears the mesh. PlayAnimation then starts playback unless a run is already in progress. The
 * Frames setting both scales fps and, through SkipExtraFrames, sets how many sequence entries are
 * skipped per shown frame.
 */
using UnityEngine;
using System.Collections;

public class AnimationObjectsScript : MonoBehaviour
{
    #region define
    private MeshFilter display;
    private int frameIndex;
    private float _time;
    /// <summary>
    /// Built once in Start because the tick never changes afterwards, so every frame yield reuses
    /// it.
    /// </summary>
    private WaitForSeconds _waitForSecond;
    private bool _coroutineIsRunning;
    #endregion

    public float fps = 30;
    public bool _loopAnimation;
    public Frames frames;

    public Mesh[] _sequence;

    #region getters
    public WaitForSeconds WaitForSecond
    {
        get
        {
            return _waitForSecond;
        }
    }
    #endregion

    #region frames
    public enum Frames
    {
        _32_Frames,
        _16_Frames,
        _11_Framse
    }
    #endregion

    void Start()
    {
        ScaleFpsToFrames();
        // Example: fps 30 with _32_Frames becomes 60, so each tick lasts about 0.0167 s.
        _time = 1 / fps;
        _waitForSecond = new WaitForSeconds(_time);
        display = GetComponent<MeshFilter>();
        display.mesh = null;
    }

    IEnumerator PlayAnimation_Coroutine()
    {
        // While this is true, PlayAnimation ignores further calls.
        _coroutineIsRunning = true;
        frameIndex = 0;
        bool loop = true;
        while (loop)
        {
            while (frameIndex < _sequence.Length)
            {
                display.mesh = _sequence[frameIndex];//show frames
                frameIndex++;
                SkipExtraFrames();
                yield return WaitForSecond;
            }
            //end animation checker
            loop = _loopAnimation;
            // loop is re-read after each pass, so clearing _loopAnimation mid-run ends playback
            // after the current pass; one extra tick separates passes.
            frameIndex = 0;
            yield return WaitForSecond;
        }
        //reset animation to zero
        _coroutineIsRunning = false;
        display.mesh = null;
    }

    public void PlayAnimation()
    {
        if (_coroutineIsRunning == false)
        {
            if (_sequence.Length > -1)
            {
                StartCoroutine(PlayAnimation_Coroutine());
            }
        }
    }

    void ScaleFpsToFrames()
    {
        switch (frames)
        {
            case Frames._32_Frames:
                fps *= 2;
                break;

            case Frames._11_Framse:
                fps /= 2;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// With a 32-entry sequence, _16_Frames shows entries 0, 2, …, 30 (16 frames) and _11_Framse
    /// shows 0, 3, …, 30 (11 frames).
    /// </summary>
    void SkipExtraFrames()
    {
        switch (frames)
        {

            case Frames._11_Framse:
                frameIndex += 2;
                break;

            case Frames._16_Frames:
                frameIndex += 1;
                break;

            default:
                break;
        }
    }
}
