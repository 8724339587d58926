// Stand-in for Firebase Cloud Messaging (no messaging service here): a token on subscription; the host raises the rest.
using System;

namespace Firebase.Messaging
{
    public class FirebaseMessage
    {
        public string From;
    }

    public class TokenReceivedEventArgs : EventArgs
    {
        public string Token;
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public FirebaseMessage Message;
    }

    public static class FirebaseMessaging
    {
        static EventHandler<TokenReceivedEventArgs> tokenReceived;

        // The device's registration token reaches each new subscriber, as the service delivers it.
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            add
            {
                tokenReceived += value;
                value(null, new TokenReceivedEventArgs { Token = "token-" + UnityEngine.SystemInfo.deviceUniqueIdentifier });
            }
            remove { tokenReceived -= value; }
        }
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        public static void ReceiveToken(string token)
        {
            tokenReceived?.Invoke(null, new TokenReceivedEventArgs { Token = token });
        }

        public static void ReceiveMessage(string from)
        {
            MessageReceived?.Invoke(null, new MessageReceivedEventArgs { Message = new FirebaseMessage { From = from } });
        }
    }
}
