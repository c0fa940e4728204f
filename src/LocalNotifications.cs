/*
 * Schedules one Android local notification through Prime31's EtceteraAndroid and keeps its ID in a
 * static field, so a new schedule or CancelAll can cancel it. The singleton is assigned in Awake.
 */
using UnityEngine;

public class LocalNotifications : MonoBehaviour {
    private static LocalNotifications m_Instance = null;
    public static LocalNotifications instance {
        get { return m_Instance; }
    }
    private void Awake() {
        m_Instance = this;
    }
    /// <summary>
    /// Zero means nothing is scheduled, and CancelAll skips the cancel call in that case.
    /// </summary>
    static private int notificationID;

    void Start () {
    }

    public void RegisterForNotifications() {
    }

    // *************** ANDROID ***************
    public void CreateNew(int secondsFromNow, string alertText) {
        // Cancels first so that at most one notification is tracked, since the ID field is
        // overwritten.
        CancelAll();
        notificationID = Prime31.EtceteraAndroid.scheduleNotification(secondsFromNow, "Word puzzle", alertText);
    }

    public void CancelAll() {
        if (notificationID != 0) {
            Prime31.EtceteraAndroid.cancelNotification(notificationID);
            notificationID = 0;
        }
    }
    
}
