/*
 * Shared base for the request handler components. It turns a request object into UTF-8 JSON bytes
 * for the upload body and reduces a finished request to pass or fail, logging failures as
 * warnings.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

namespace CrossPromo
{
    public abstract class WebRequestHandlerBase : MonoBehaviour
    {
        protected byte[] SerializeRequestObject(object requestObject)
        {
            string jsonBody = JsonConvert.SerializeObject(requestObject);
            return System.Text.Encoding.UTF8.GetBytes(jsonBody);
        }

        /// <summary>
        /// Only a Success result passes; connection, protocol and other errors return false.
        /// </summary>
        protected bool IsRequestSuccessful(UnityWebRequest webRequest)
        { 
            if (webRequest.result == UnityWebRequest.Result.ConnectionError ||
                webRequest.result == UnityWebRequest.Result.ProtocolError ||
                webRequest.result != UnityWebRequest.Result.Success)
            {
                PromoDebug.LogWarning("Error sending request: " + webRequest.error);
                return false;
            }

            return true;
        }
    }
}
