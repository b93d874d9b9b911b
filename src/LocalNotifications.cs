/*
 * Keeps at most one pending Android local notification: CreateNew cancels the previous one through
 * CancelAll before scheduling a new one and storing its ID.
 */
using UnityEngine;

public class LocalNotifications : MonoBehaviour
{
    static LocalNotifications m_Instance;
    public static LocalNotifications instance {
        get {
            return m_Instance;

        }
    }

    /// <summary>
    /// Shared by all instances; 0 means nothing is scheduled, so CancelAll skips the cancel call.
    /// </summary>
    static int notificationID = 0;
    // Use this for initialization
    void Awake()
    {
        m_Instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    public void RegisterForNotifications()
    {

    }

    public void CreateNew(int secondsFromNow, string alertText)
    {
        CancelAll();
        notificationID = Prime31.EtceteraAndroid.scheduleNotification(secondsFromNow, "WBPC", alertText, alertText, "extradata", -1);
    }

    public void CancelAll()
    {
        if (notificationID != 0) {
            Prime31.EtceteraAndroid.cancelNotification(notificationID);
            notificationID = 0;
        }
    }
}
