/*
 * Persists the current promo and the last request time in PlayerPrefs, the promo as a JSON string
 * and the ticks as decimal text, saving to disk after each write.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace CrossPromo
{
    public class PromoSaveLoad
    {
        private const string LastRequestTicksKey = "LastRequestTicks";
        private const string PromoDataKey = "PromoData";

        public void SavePromoData(PromoData promoData)
        {
            var json = JsonConvert.SerializeObject(promoData);
            PlayerPrefs.SetString(PromoDataKey, json);
            PlayerPrefs.Save();
        }

        public PromoData LoadPromoData()
        {
            if (PlayerPrefs.HasKey(PromoDataKey))
            {
                try
                {
                    return JsonConvert.DeserializeObject<PromoData>(PlayerPrefs.GetString(PromoDataKey));
                }
                catch
                {
                    // Unreadable stored JSON is deleted, so later loads return null at once
                    // instead of failing again.
                    ClearPromoData();
                }
            }

            return null;
        }

        public void ClearPromoData()
        {
            PlayerPrefs.DeleteKey(PromoDataKey);
            PlayerPrefs.Save();
        }

        public void SaveLastRequestTicks(long lastRequestTicks)
        {
            PlayerPrefs.SetString(LastRequestTicksKey, lastRequestTicks.ToString());
            PlayerPrefs.Save();
        }

        public long LoadLastRequestTicks()
        {
            // A missing key defaults to "0" and unparsable text also yields 0, so callers always
            // get a usable number.
            if (!long.TryParse(PlayerPrefs.GetString(LastRequestTicksKey, "0"), out var lastRequestTicks))
            {
                lastRequestTicks = 0;
            }

            return lastRequestTicks;
        }
    }
}
