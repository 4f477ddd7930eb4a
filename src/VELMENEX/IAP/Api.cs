using UnityEngine;

namespace VELMENEX.IAP
{
    public class Product
    {
        public string name;
        public float price;
        public string description;
    }

    /// <summary>
    /// A billing request; Api sends its callback key and product to native code.
    /// </summary>
    public class Param
    {
        public CallbackInfo cbi = new CallbackInfo();
        public Product product = new Product();
    }

    /// <summary>
    /// Billing bridge: Android goes to tj.IAP.ExApi. Other platforms have no store, so a purchase
    /// answers unpaid and nothing is owned.
    /// </summary>
    public class Api
    {
        private class Args
        {
            public string cbi;
            public Product product;
        }

        private static string Param2Json(Param param)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(new Args { cbi = CallbackManager.Set(param.cbi), product = param.product });
        }

        public static void Purchase(Param param)
        {
            Debug.Log("IAP.Purchase");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.IAP.ExApi");
                    javaClass.CallStatic("Purchase", Param2Json(param));
                    break;

                default:
                    param.cbi.Run(EventType.NoReward);
                    break;
            }
        }

        public static void QueryAll(Param param)
        {
            Debug.Log("IAP.QueryAll");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.IAP.ExApi");
                    javaClass.CallStatic("QueryAll", Param2Json(param));
                    break;
            }
        }

        public static void Consume(Param param)
        {
            Debug.Log("IAP.Consume");
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    AndroidJavaClass javaClass = new AndroidJavaClass("tj.IAP.ExApi");
                    javaClass.CallStatic("Consume", Param2Json(param));
                    break;
            }
        }
    }
}
