// Stand-in for Firebase Cloud Messaging (no messaging service here): the host raises tokens and messages.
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
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        public static void ReceiveToken(string token)
        {
            TokenReceived?.Invoke(null, new TokenReceivedEventArgs { Token = token });
        }

        public static void ReceiveMessage(string from)
        {
            MessageReceived?.Invoke(null, new MessageReceivedEventArgs { Message = new FirebaseMessage { From = from } });
        }
    }
}
