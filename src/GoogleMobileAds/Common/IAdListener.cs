namespace GoogleMobileAds.Common
{
    // IAdListener is a set of callback event handlers used by the internal
    // bridge class between the Unity application and the native ad views.
    internal interface IAdListener
    {
        // These callback methods are typically used to communicate the ad's
        // state to the API client.
        void FireAdLoaded();

        /// <summary>
        /// Reports a failed load along with the reason text from the native side.
        /// </summary>
        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }
}
