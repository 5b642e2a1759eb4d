// Stand-in for the Stan's Assets Mobile Native Pop-Ups rate dialog (MobileNativeRateUs,
// MNDialogResult). Start shows the dialog and keeps it as Shown until the user answers; a host or a
// test answers for the user with MobileNativeRateUs.Answer(result), which closes it and raises
// OnComplete. Answering RATED opens the app's store page.
using System;
using UnityEngine;

public enum MNDialogResult { RATED, REMIND, DECLINED }

public class MobileNativeRateUs
{
    /// <summary>The dialog on screen waiting for an answer, or null.</summary>
    public static MobileNativeRateUs Shown { get; private set; }

    public event Action<MNDialogResult> OnComplete;

    public string Title { get; }
    public string Message { get; }
    public string AndroidAppUrl { get; private set; }

    public MobileNativeRateUs(string title, string message)
    {
        Title = title;
        Message = message;
    }

    public void SetAndroidAppUrl(string url) => AndroidAppUrl = url;

    public void Start()
    {
        Shown = this;
        Debug.Log("[RateUs] shown: " + Title + " - " + Message);
    }

    public static void Answer(MNDialogResult result)
    {
        MobileNativeRateUs dialog = Shown;
        if (dialog == null) return;
        Shown = null;
        Debug.Log("[RateUs] answered " + result);
        if (result == MNDialogResult.RATED && dialog.AndroidAppUrl != null) Application.OpenURL(dialog.AndroidAppUrl);
        dialog.OnComplete?.Invoke(result);
    }
}
