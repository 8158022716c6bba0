/*
 * Sends promo fetch and click-tracking requests for one game instance and opens promo links. Each
 * request creates a fresh GameObject carrying a handler component. That component runs a coroutine
 * that POSTs the instance info as JSON to the configured URL, then destroys its own object.
 * Fetched promos are written through PromoSaveLoad rather than returned to the caller.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace CrossPromo
{
    public class PromoProvider
    {
        private readonly PromoConnectionSettings settings;
        private readonly InstanceInfo instanceInfo;

        public PromoProvider(PromoConnectionSettings settings, InstanceInfo instanceInfo)
        {
            this.settings = settings;
            this.instanceInfo = instanceInfo;
        }

        public void RequestPromo(PromoSaveLoad saveLoad)
        {
            // A new host object per call lets the coroutine run even though this class is not a
            // MonoBehaviour; the handler destroys the object when it is done.
            GameObject requestPromoObject = new("RequestPromoHandler");
            RequestPromoHandler requestPromoHandler = requestPromoObject.AddComponent<RequestPromoHandler>();
            requestPromoHandler.StartCoroutine(requestPromoHandler.RequestPromoCoroutine(instanceInfo, settings.RequestPromoUrl, saveLoad));
        }

        public void RegisterClick(string promoLink)
        {
            GameObject registerClickObject = new("RegisterClickHandler");
            RegisterClickHandler registerClickHandler = registerClickObject.AddComponent<RegisterClickHandler>();
            registerClickHandler.StartCoroutine(registerClickHandler.RegisterClickCoroutine(instanceInfo, settings.RegisterClickUrl));
            // The link opens right after the click coroutine starts, without waiting for the
            // tracking request to finish.
            OpenPromoLink(promoLink);
        }

        private void OpenPromoLink(string link)
        {
            if (string.IsNullOrEmpty(link))
            {
                PromoDebug.LogWarning("Link is null or empty. Cannot open website.");
                return;
            }

            Application.OpenURL(link);
        }
    }
}

namespace CrossPromo
{ 
    public class RegisterClickHandler : WebRequestHandlerBase
    {
        public IEnumerator RegisterClickCoroutine(InstanceInfo instanceInfo, string url)
        {
            var body = SerializeRequestObject(instanceInfo);

            using var webRequest = new UnityWebRequest(url, "POST");
            webRequest.SetRequestHeader("Content-Type", "application/json");
            webRequest.uploadHandler = new UploadHandlerRaw(body);
            webRequest.downloadHandler = new DownloadHandlerBuffer();

            yield return webRequest.SendWebRequest();

            // The success check only logs a warning; the click outcome has no other effect.
            IsRequestSuccessful(webRequest);
            Destroy(gameObject);
        }
    }
}
