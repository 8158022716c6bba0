/*
 * Creates and initializes a promo service once at startup from inspector-assigned settings, panel
 * prefab and container, using a fixed English language and editor platform.
 */
using UnityEngine;

namespace CrossPromo
{
    public class ExamplePromoActivator : MonoBehaviour
    {
        [SerializeField] private CrossPromoSettings crossPromoSettings;
        [SerializeField] private PromoPanel promoPanelPrefab;
        [SerializeField] private RectTransform promoContainer;

        void Start()
        {
            var systemLanguage = SystemLanguage.English;
            var gamePlatform = GamePlatform.UnityEditor;

            // A throw from either the constructor or Init is logged through Unity's logger
            // directly, bypassing the PromoDebug level.
            try
            {
                var promoService = new PromoService(crossPromoSettings, promoPanelPrefab, promoContainer);
                promoService.Init(systemLanguage, gamePlatform);
            }
            catch (System.Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }
    }
}
