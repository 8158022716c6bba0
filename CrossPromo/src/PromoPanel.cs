/*
 * UI component that shows one promo and turns taps into click reports. Init stores the provider
 * and link, then fills the text and image. Button listeners are attached while the panel is
 * enabled and removed when it is disabled. Each click hands the stored link to the provider, which
 * records the click and opens the link.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CrossPromo
{
    public class PromoPanel : MonoBehaviour
    {
        [SerializeField] private Image promoImage;
        [SerializeField] private TextMeshProUGUI promoText;
        [SerializeField] private TextMeshProUGUI buttonText;
        [SerializeField] private Button promoImageButton;
        [SerializeField] private Button promoButton;

        private PromoProvider provider;
        private string promoLink;

        /// <summary>
        /// Listeners are added per enable cycle and removed in OnDisable, so toggling the panel
        /// does not stack duplicate handlers.
        /// </summary>
        void OnEnable()
        {
            if (promoImageButton)
            {
                promoImageButton.onClick.AddListener(OnClick);
            }

            if (promoButton)
            {
                promoButton.onClick.AddListener(OnClick);
            }
        }

        void OnDisable()
        {
            if (promoImageButton)
            {
                promoImageButton.onClick.RemoveListener(OnClick);
            }

            if (promoButton)
            {
                promoButton.onClick.RemoveListener(OnClick);
            }
        }

        public void Init(PromoContent promoContent, PromoProvider provider)
        {
            this.provider = provider;
            promoLink = promoContent.PromoLink;
            ApplyContent(promoContent);
        }

        private void ApplyContent(PromoContent promoContent)
        {
            if (promoText)
            {
                promoText.text = promoContent.PromoText ?? string.Empty;
            }

            if (buttonText)
            {
                buttonText.text = promoContent.ButtonText ?? string.Empty;
            }

            // Without a sprite, the prefab's existing image is left unchanged.
            if (promoImage && promoContent.Sprite != null)
            {
                promoImage.sprite = promoContent.Sprite;
                promoImage.type = Image.Type.Simple;
            }
        }

        private void OnClick()
        {
            // Clicks that arrive before Init have no provider and are ignored.
            provider?.RegisterClick(promoLink);
        }
    }
}
