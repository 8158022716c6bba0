// Stand-in for the Unity engine's UnityEngine.Networking: Unity itself is not here. The request is
// really sent over HTTP. Only the members that the project's files and the example call.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError,
        }

        private static readonly HttpClient _client = new HttpClient();

        private readonly string _url;
        private readonly string _method;
        private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();

        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public Result result { get; private set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }

        public UnityWebRequest(string url, string method)
        {
            _url = url;
            _method = method;
        }

        public void SetRequestHeader(string name, string value)
        {
            _headers[name] = value;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            return new UnityWebRequestAsyncOperation(Task.Run(Send));
        }

        /// <summary>
        /// An answer from 400 up is a protocol error; no answer at all is a connection error.
        /// </summary>
        private async Task Send()
        {
            using var request = new HttpRequestMessage(new HttpMethod(_method), _url);
            if (uploadHandler != null)
            {
                request.Content = new ByteArrayContent(uploadHandler.data);
            }
            foreach (var header in _headers)
            {
                if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                {
                    request.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }

            try
            {
                using var response = await _client.SendAsync(request);
                responseCode = (long)response.StatusCode;
                if (downloadHandler != null)
                {
                    downloadHandler.data = await response.Content.ReadAsByteArrayAsync();
                }
                result = responseCode < 400 ? Result.Success : Result.ProtocolError;
                error = responseCode < 400 ? null : $"HTTP/1.1 {responseCode} {response.ReasonPhrase}";
            }
            catch (HttpRequestException e)
            {
                result = Result.ConnectionError;
                error = e.Message;
            }
        }

        /// <summary>
        /// Nothing is freed here, whereas Unity's Dispose releases the request and, by default, its
        /// upload and download handlers.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class UnityWebRequestAsyncOperation
    {
        private readonly Task _task;

        internal UnityWebRequestAsyncOperation(Task task)
        {
            _task = task;
        }

        internal void Wait()
        {
            _task.Wait();
        }
    }

    public abstract class UploadHandler
    {
        public byte[] data { get; protected set; }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }

    public abstract class DownloadHandler
    {
        public byte[] data { get; internal set; }
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }
}
