// Stand-in for the AppsFlyer plug-in: records the init, the rich events and the receipts it is
// asked to validate. It cannot check a receipt against a licence key, so validation always fails,
// answered by SendMessage to the listener object, as the plug-in does.
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
    public static string devKey, appId;
    public static List<string> receipts = new List<string>();
    public static List<string> richEvents = new List<string>();
    static string listener, failureMethod;

    public static void init(string key) { devKey = key; }
    public static void setAppID(string id) { appId = id; }
    public static void setIsDebug(bool isDebug) { }

    public static void createValidateInAppListener(string aObject, string callbackMethod, string callbackFailedMethod)
    {
        listener = aObject;
        failureMethod = callbackFailedMethod;
    }

    public static void validateReceipt(string publicKey, string purchaseData, string signature, string price, string currency, Dictionary<string, string> extraParams)
    {
        receipts.Add(purchaseData + " " + signature + " " + price + " " + currency);
        Engine.After(0.5f, () => GameObject.Find(listener)?.SendMessage(failureMethod));
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        richEvents.Add(eventName);
    }
}
