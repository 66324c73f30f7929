// Stand-in for BestHTTP's HTTPRequest (BestHTTP): a real request sent through HttpClient off the
// frame loop; its callback runs on the frame loop, with a null response when the request failed
// (no connection, timed out).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPMethods
    {
        Get,
        Head,
        Post,
        Put,
        Delete,
        Patch
    }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest
    {

        // Engine resets so far: an answer to a request sent before a reset belongs to a game that
        // is gone and is dropped.
        private static int s_resets;

        static HTTPRequest()
        {
            Engine.Resetting += () => s_resets++;
        }

        public HTTPRequest(Uri uri) : this(uri, HTTPMethods.Get, null)
        {
        }

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, callback)
        {
        }

        public HTTPRequest(Uri uri, HTTPMethods methodType) : this(uri, methodType, null)
        {
        }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            Callback = callback;
            ConnectTimeout = TimeSpan.FromSeconds(20);
            Timeout = TimeSpan.FromSeconds(60);
        }

        public Uri Uri { get; set; }

        public HTTPMethods MethodType { get; set; }

        public OnRequestFinishedDelegate Callback { get; set; }

        // Time allowed to connect, and then for the answer once connected.
        public TimeSpan ConnectTimeout { get; set; }

        public TimeSpan Timeout { get; set; }

        // The body as is; when set, the fields are not sent.
        public byte[] RawData { get; set; }

        public HTTPRequest Send()
        {
            HttpRequestMessage message = BuildMessage();
            int resets = s_resets;
            TimeSpan connect = ConnectTimeout > TimeSpan.Zero ? ConnectTimeout : TimeSpan.FromSeconds(20);
            TimeSpan total = connect + (Timeout > TimeSpan.Zero ? Timeout : TimeSpan.FromSeconds(60));
            System.Threading.Tasks.Task.Run(async () =>
            {
                HTTPResponse response = null;
                try
                {
                    using (SocketsHttpHandler handler = new SocketsHttpHandler { ConnectTimeout = connect, UseCookies = false })
                    using (HttpClient client = new HttpClient(handler) { Timeout = System.Threading.Timeout.InfiniteTimeSpan })
                    using (CancellationTokenSource cancel = new CancellationTokenSource(total))
                    using (HttpResponseMessage answer = await client.SendAsync(message, cancel.Token))
                    {
                        byte[] data = await answer.Content.ReadAsByteArrayAsync(cancel.Token);
                        response = new HTTPResponse((int)answer.StatusCode, data);
                    }
                }
                catch (Exception e)
                {
                    Debug.Log("BestHTTP: request to " + Uri + " failed: " + e.Message);
                    response = null;
                }
                finally
                {
                    message.Dispose();
                }
                Engine.Post(() =>
                {
                    if (Callback != null && resets == s_resets)
                    {
                        Callback(this, response);
                    }
                });
            });
            return this;
        }

        private HttpRequestMessage BuildMessage()
        {
            HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), Uri);
            if (RawData != null)
            {
                message.Content = new ByteArrayContent(RawData);
            }
            return message;
        }
    }
}
