/*
 * Persisted promo record, built from a server PromoResponse plus the language the request was made
 * in, then stored as JSON by PromoSaveLoad. The parameterless constructor lets the JSON
 * deserializer recreate it.
 */
using System;
using UnityEngine;

namespace CrossPromo
{
    [Serializable]
    public class PromoData
    {
        public byte[] ImageData { get; set; }
        public int PromoId { get; set; }
        public string PromoText { get; set; }
        public string ButtonText { get; set; }
        public string PromoLink { get; set; }
        public SystemLanguage RequestLanguage { get; set; }

        public PromoData()
        {
        }

        public PromoData(PromoResponse response, SystemLanguage requestLanguage)
        {
            ImageData = response.ImageData;
            PromoId = response.PromoId;
            PromoText = response.PromoText;
            ButtonText = response.ButtonText;
            PromoLink = response.PromoLink;
            RequestLanguage = requestLanguage;
        }
    }
}
