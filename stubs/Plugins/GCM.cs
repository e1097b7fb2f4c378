// Stand-in for the GCM (Google Cloud Messaging) push plug-in: a device service, so a plain
// stand-in. Register calls the registered callback on the engine loop, after a short delay, with
// a registration id derived from the device id and the sender ids (the same device and senders
// always give the same id).
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class GCM
{
    const float RegisterDelay = 0.5f;
    static Action<string> registeredCallback;

    /// <summary>Non-Unity: the last registration id handed out (null before any).</summary>
    public static string RegistrationId { get; private set; }

    public static void Initialize() { }

    public static void SetRegisteredCallback(Action<string> callback) { registeredCallback = callback; }

    public static void Register(params string[] senderIds)
    {
        string senders = string.Join(",", senderIds ?? new string[0]);
        StandInLoop.Post(() =>
        {
            byte[] hash;
            using (var sha = SHA256.Create())
                hash = sha.ComputeHash(Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier + "|" + senders));
            RegistrationId = "APA91b" + Convert.ToBase64String(hash).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            if (registeredCallback != null) registeredCallback(RegistrationId);
        }, RegisterDelay);
    }
}
