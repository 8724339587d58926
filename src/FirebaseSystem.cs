/*
 * Thin static layer over Firebase. Init subscribes to the messaging token and message events,
 * whose handlers only log a warning. The LogEvent overloads pass an event name to Firebase
 * Analytics, with or without one string or integer parameter.
 */
using UnityEngine;

using Firebase.Messaging;
using Firebase.Analytics;

public class FirebaseSystem
{
    /// <summary>
    /// Each call adds the handlers again, so after two calls every token or message is logged
    /// twice.
    /// </summary>
    public static void Init()
    {
        FirebaseMessaging.TokenReceived += OnTokenReceived;
        FirebaseMessaging.MessageReceived += OnMessageReceived;
    }

    public static void OnTokenReceived(object sender, TokenReceivedEventArgs token)
    {
        Debug.LogWarning("Received Registration Token: " + token.Token);
    }

    public static void OnMessageReceived(object sender, MessageReceivedEventArgs e)
    {
        Debug.LogWarning("Received a new message from: " + e.Message.From);
    }

    public static void LogEvent(string name)
    {
        FirebaseAnalytics.LogEvent(name);
    }

    public static void LogEvent(string name, string parameterName, string parameterValue)
    {
        FirebaseAnalytics.LogEvent(name, parameterName, parameterValue);
    }

    public static void LogEvent(string name, string parameterName, int parameterValue)
    {
        FirebaseAnalytics.LogEvent(name, parameterName, parameterValue);
    }
}
