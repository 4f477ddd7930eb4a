namespace VELMENEX.ADS
{
    /// <summary>
    /// An advert request; Api sends its fields to native code.
    /// </summary>
    public class Param
    {
        public CallbackInfo cbi = new CallbackInfo();
        public string id;
        public Place place;
        public bool extraAd = true;
        public bool template = true;
        public bool video = true;
    }

    /// <summary>
    /// Gravity numbers of the native side, as in TJAds.Place.
    /// </summary>
    public enum Place
    {
        LEFT = 3,
        RIGHT = 5,
        CENTER = 17,
        TOP = 48,
        BOTTOM = 80
    }
}
