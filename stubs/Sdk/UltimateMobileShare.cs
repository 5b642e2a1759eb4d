// Stand-in for the Stan's Assets Ultimate Mobile sharing utility and example status bar
// (UM_ShareUtility, UM_ExampleStatusBar). Each mail and share is kept in order; a mail's screenshot is
// kept as its size, since the caller destroys the texture as soon as SendMail returns.
using System.Collections.Generic;
using UnityEngine;

public static class UM_ShareUtility
{
    public sealed record Mail(string Subject, string Body, string Recipients, int ImageWidth, int ImageHeight);
    public sealed record Share(string Caption, string Message);

    static readonly List<Mail> mails = new List<Mail>();
    static readonly List<Share> shares = new List<Share>();

    public static IReadOnlyList<Mail> Mails => mails;
    public static IReadOnlyList<Share> Shares => shares;

    public static void SendMail(string subject, string body, string recipients) =>
        SendMail(subject, body, recipients, null);

    public static void SendMail(string subject, string body, string recipients, Texture2D texture)
    {
        mails.Add(texture == null
            ? new Mail(subject, body, recipients, 0, 0)
            : new Mail(subject, body, recipients, texture.width, texture.height));
        Debug.Log("[Share] mail \"" + subject + "\" to " + recipients + (texture == null ? "" : " with screenshot"));
    }

    public static void ShareMedia(string caption, string message)
    {
        shares.Add(new Share(caption, message));
        Debug.Log("[Share] shared \"" + caption + "\": " + message);
    }
}

public class UM_ExampleStatusBar : MonoBehaviour
{
    static string statusText = "";

    public static string text
    {
        get => statusText;
        set
        {
            statusText = value;
            Debug.Log("[StatusBar] " + value);
        }
    }
}
