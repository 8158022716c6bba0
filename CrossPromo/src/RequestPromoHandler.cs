/*
 * Fetches a promo from the server and keeps the local cache in step with the reply. The coroutine
 * POSTs the serialized instance info. A transport failure, a 204, any other non-200 code or an
 * unusable body clears the stored promo. A 202 leaves the cache untouched, and a valid 200 saves
 * the new PromoData. Every branch destroys the handler's own GameObject.
 */
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

namespace CrossPromo
{
    public class RequestPromoHandler : WebRequestHandlerBase
    {
        public IEnumerator RequestPromoCoroutine(InstanceInfo instanceInfo, string url, PromoSaveLoad saveLoad)
        {
            // Keeping the host across scene loads lets the request finish and the cache update
            // even if the scene changes mid-request.
            DontDestroyOnLoad(this);
            var body = SerializeRequestObject(instanceInfo);

            using var webRequest = new UnityWebRequest(url, "POST");
            webRequest.SetRequestHeader("Content-Type", "application/json");
            webRequest.uploadHandler = new UploadHandlerRaw(body);
            webRequest.downloadHandler = new DownloadHandlerBuffer();

            yield return webRequest.SendWebRequest();

            if (!IsRequestSuccessful(webRequest))
            {
                saveLoad.ClearPromoData();
                Destroy(gameObject);
                yield break;
            }

            // This runs only after transport success, so responseCode here holds the server's
            // status.
            if (!IsResponseContainsNewPromo(webRequest, saveLoad))
            {
                Destroy(gameObject);
                yield break;
            }

            var responseData = webRequest.downloadHandler.data;

            if (TryToBuildPromoData(responseData, instanceInfo.Language, out PromoData promoData))
            {
                saveLoad.SavePromoData(promoData);
            }
            else
            {
                saveLoad.ClearPromoData();
            }

            Destroy(gameObject);
        }

        private bool IsResponseContainsNewPromo(UnityWebRequest webRequest, PromoSaveLoad saveLoad)
        {
            // A 204 reply clears any stored promo, while a 202 keeps the cached one as it is.
            if (webRequest.responseCode == 204)
            {
                saveLoad.ClearPromoData();
                return false;
            }

            if (webRequest.responseCode == 202)
            {
                return false;
            }

            // Any other code besides 200, such as 201, is logged and clears the cache.
            if (webRequest.responseCode != 200)
            {
                PromoDebug.LogWarning($"Failed to get promo. Response Code: {webRequest.responseCode}");
                saveLoad.ClearPromoData();
                return false;
            }

            return true;
        }

        private bool TryToBuildPromoData(byte[] responseData, SystemLanguage requestLanguage, out PromoData promoData)
        {
            // promoData stays null on every failure, so the caller's else branch clears storage.
            promoData = null;

            if (!TryParseResponse(responseData, out var promoResponse))
            {
                return false;
            }

            // The stored language is the one the request was made in, not anything returned by the
            // server.
            promoData = new PromoData(promoResponse, requestLanguage);

            return true;
        }

        private bool TryParseResponse(byte[] responseData, out PromoResponse response)
        {
            response = null;

            if (responseData == null || responseData.Length == 0)
            {
                PromoDebug.LogWarning("Received empty or null response data.");
                return false;
            }

            var json = System.Text.Encoding.UTF8.GetString(responseData);

            try
            {
                response = JsonConvert.DeserializeObject<PromoResponse>(json);
            }
            catch (JsonException ex)
            {
                PromoDebug.LogWarning("Failed to deserialize response. Error: " + ex.Message);
                return false;
            }

            if (response == null)
            {
                PromoDebug.LogWarning("Parsed response is null.");
                return false;
            }

            // A size mismatch rejects the whole reply, e.g. ImageDataSize 2048 with 2000 received
            // bytes.
            if (response.ImageDataSize != response.ImageData.Length)
            {
                PromoDebug.LogWarning("Image data size mismatch, image may be corrupted.");
                return false;
            }

            return true;
        }
    }
}
