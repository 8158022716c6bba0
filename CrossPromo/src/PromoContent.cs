/*
 * Immutable view model pairing a loaded sprite with the text and link copied from a PromoData,
 * which PromoPanel uses to fill its UI.
 */
using UnityEngine;

namespace CrossPromo
{
    public class PromoContent
    {
        public Sprite Sprite { get; }
        public string PromoText { get; }
        public string ButtonText { get; }
        public string PromoLink { get; }

        public PromoContent(Sprite sprite, PromoData promoData)
        { 
            Sprite = sprite;
            PromoText = promoData.PromoText;
            ButtonText = promoData.ButtonText; 
            PromoLink = promoData.PromoLink;
        }
    }
}
