using UnityEngine;
using System;
using System.Net;
using System.IO;
using System.Threading.Tasks;

public class InternetConnect : MonoBehaviour
{

    void OnEnable()
    {
        EventManager.onPauseGame += CheckConnection;
    }

    void OnDisable()
    {
        EventManager.onPauseGame -= CheckConnection;
    }

    void Start()
    {
        CheckConnection(true);
    }

    private async void CheckConnection(bool pause)
    {
        if (pause)
        {
            // The request waits on a worker thread, so a slow network does not stop the frames.
            string html = await Task.Run(() => GetHtmlFromUri("http://google.com"));
            if (html == string.Empty)
            {
                return;
            }
            if (!html.Contains("schema.org/WebPage"))
            {
                return;
            }
            EventManager.OnInternetConnection(true);
        }
    }




    private string GetHtmlFromUri(string resource)
    {
        string html = string.Empty;
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
        try
        {
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            {
                bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
                if (isSuccess)
                {
                    using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
                    {
                        //We are limiting the array to 80 so we don't have to parse the entire html document feel free to tweek this if you need
                        char[] cs = new char[80];
                        reader.Read(cs, 0, cs.Length);
                        foreach (char ch in cs)
                        {
                            html += ch;
                        }
                    }
                }
            }
        }
        catch
        {
            return "";
        }
        return html;
    }

}
