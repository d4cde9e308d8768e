/*
 * Holds one in-app purchase as the store returns it: the raw purchase JSON and its signature, plus
 * four values read from that JSON once, in the constructor.
 */
using Newtonsoft.Json.Linq;

namespace Billing3
{
    // One purchase as Google Play reports it: the purchase data (JSON) and its signature.
    class Purchase
    {
        public Purchase(string strItemType, string strOriginalJson, string strSignature)
        {
            OriginalJson = strOriginalJson;
            Signature = strSignature;

            // JObject.Parse throws on malformed JSON; a missing key gives null for its property,
            // since a null token cast to string is null.
            JObject clData = JObject.Parse(strOriginalJson);
            OrderId = (string)clData["orderId"];
            Sku = (string)clData["productId"];
            DeveloperPayload = (string)clData["developerPayload"];
            Token = (string)clData["purchaseToken"];
        }

        public string DeveloperPayload { get; private set; }
        public string OrderId { get; private set; }
        public string OriginalJson { get; private set; }
        public string Signature { get; private set; }
        public string Sku { get; private set; }
        public string Token { get; private set; }
    }
}
