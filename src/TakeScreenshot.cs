/*
 * Captures the full screen into a texture at the end of the frame and passes it to
 * UM_ShareUtility.SendMail, or sends the mail with no attachment.
 */
using UnityEngine;
using System.Collections;

public class TakeScreenshot : MonoBehaviour
{
    public void SendEmail()
    {
        UM_ShareUtility.SendMail("FPS Test Screen", "Here is my results...", "tester@studio.example");
    }

    public void TakeScreenshotAndMailIt()
    {
        StartCoroutine(MailScreenshot_Coroutine());
    }

    IEnumerator MailScreenshot_Coroutine()
    {
        // Waiting for the end of the frame makes sure rendering has finished before ReadPixels
        // copies the screen; the texture is destroyed as soon as SendMail returns.
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;

        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();


        UM_ShareUtility.SendMail("FPS Test Screen", "Here is my results...", "office@studio.example", tex);

        Destroy(tex);
    }
}
