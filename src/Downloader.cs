/*
 * Downloads one URL at a time through a scene-wide instance and reports the result through a
 * static event. On success the event carries the body text; on failure it carries the error
 * message.
 */
using UnityEngine;
using System;
using System.Collections;

[AddComponentMenu("Shared/Downloader")]
public class Downloader : MonoBehaviour
{
    public static event Action<bool, string> onDownloadFinished;

    private static Downloader m_Instance;
    public static Downloader instance { get { return m_Instance; } }

    private WWW m_WWW;

    void Awake()
    {
        // The most recently awakened instance becomes the shared one.
        m_Instance = this;
    }

    void OnDestroy()
    {
        if (m_Instance == this)
            m_Instance = null;
    }

    public bool isDownloading
    {
        get { return m_WWW != null; }
    }

    public float progress
    {
        get { return m_WWW != null ? m_WWW.progress : 0; }
    }

    void Start()
    {

    }

    IEnumerator DownloadCoroutine(string url)
    {
        m_WWW = new WWW(url);
        yield return m_WWW;

        if (onDownloadFinished != null)
        {
            if (m_WWW.error == null)
            {
                onDownloadFinished(true, m_WWW.text);
            }
            else
            {
                onDownloadFinished(false, m_WWW.error);
            }
        }

        // This is cleared only after the handlers return, so isDownloading is still true inside
        // them and a Download started from a handler returns false.
        m_WWW.Dispose();
        m_WWW = null;
    }

    /// <summary>
    /// Starts async download from url and fires onDownloadFinished event when done
    /// </summary>
    public bool Download(string url)
    {
        // A second request while one is in flight is refused with false.
        if (m_WWW == null)
        {
            StartCoroutine(DownloadCoroutine(url));
            return true;
        }
        return false;
    }

    public IEnumerator WaitForDownloadToComplete()
    {
        while (m_WWW != null)
        {
            yield return null;
        }

        yield break;
    }


}
