// Stand-in for Google Mobile Ads' event arguments (no ad network here).
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;

        public override string ToString()
        {
            return Message;
        }
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }
}
