// Stand-in for Unity's web requests (UnityWebRequest, WWW). There is no network: a request is
// answered in-process by the server registered at its host and port, over a few frames; any other
// address fails as an unreachable host would.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Networking
{
    /// <summary>The in-process HTTP servers, by "host:port": each maps a request's path and query to a body, or null (404).</summary>
    public static class WebHosts
    {
        public static readonly Dictionary<string, Func<Uri, byte[]>> Servers = new Dictionary<string, Func<Uri, byte[]>>();

        /// <summary>Bytes a transfer moves per second of game time.</summary>
        public const float BytesPerSecond = 1 << 20;

        internal static Transfer Start(string url) { return new Transfer(url); }
    }

    internal class Transfer
    {
        readonly float start = Engine.Time;
        readonly float duration;
        public readonly byte[] body;
        /// <summary>Null when the server answered; otherwise what Unity reports.</summary>
        public readonly string error;

        public Transfer(string url)
        {
            Func<Uri, byte[]> server = null;
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
                WebHosts.Servers.TryGetValue(uri.Host + ":" + uri.Port, out server);
            if (server == null)
            {
                error = "Cannot connect to destination host";
                body = new byte[0];
                duration = Engine.FrameTime;
                return;
            }
            try
            {
                body = server(uri);
            }
            catch (Exception e)
            {
                Engine.Log(e);
                body = null;
            }
            if (body == null)
            {
                error = "HTTP/1.1 404 Not Found";
                body = new byte[0];
            }
            duration = Math.Max(Engine.FrameTime, body.Length / WebHosts.BytesPerSecond);
        }

        public float progress { get { return Mathf.Clamp01((Engine.Time - start) / duration); } }

        public bool isDone { get { return Engine.Time - start >= duration - 0.0001f; } }
    }

    public class DownloadHandler
    {
        internal Transfer transfer;

        public bool isDone { get { return transfer != null && transfer.isDone; } }

        public string text { get { return isDone ? Encoding.UTF8.GetString(transfer.body) : ""; } }
    }

    public class CertificateHandler : IDisposable
    {
        protected virtual bool ValidateCertificate(byte[] certificateData) { return true; }

        public void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest request;

        public override bool isDone { get { return request.isDone; } }
    }

    public class UnityWebRequest : IDisposable
    {
        public string url { get; set; }

        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest { url = uri }; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            downloadHandler.transfer = WebHosts.Start(url);
            return new UnityWebRequestAsyncOperation { request = this };
        }

        public bool isDone { get { return downloadHandler.isDone; } }

        public string error { get { return isDone ? downloadHandler.transfer.error : null; } }

        public void Dispose() { }
    }
}

namespace UnityEngine
{
    /// <summary>The old web request: it starts when made, and a coroutine may yield it until done.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Networking.Transfer transfer;

        public WWW(string url)
        {
            this.url = url;
            transfer = Networking.WebHosts.Start(url);
        }

        public string url { get; }

        public bool isDone { get { return transfer.isDone; } }

        public float progress { get { return transfer.progress; } }

        public byte[] bytes { get { return isDone ? transfer.body : new byte[0]; } }

        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public override bool keepWaiting { get { return !isDone; } }

        public void Dispose() { }
    }
}
