/*
 * Fetches the current mega prize from /api/megaprize/ and passes its prize amount and unit to the
 * callback.
 */
using System;
using SimpleJSON;
using RENNETRA.Models.WebApi;

namespace RENNETRA.Services
{
    public class JackpotService : Singleton<JackpotService>
    {
        public void GetMegaPrize(Action<MegaPrize> complete)
        {
            SingletonMono<BCDXHTTPClient>.instance.SendRequest(HttpMethod.GET, BCDXHTTPClient.GetAPIURL("/api/megaprize/"), null, delegate (int code, JSONNode data)
            {
                // The callback runs only on SUCCESS; for any other code it is never invoked.
                if (code == (int)BCDXAPIServerErrorCodes.SUCCESS)
                {
                    MegaPrize prize = new MegaPrize();
                    prize.prize = data["prize"].AsInt;
                    prize.unit = data["unit"].Value;
                    if (complete != null)
                    {
                        complete(prize);
                    }
                }
            });
        }
    }
}
