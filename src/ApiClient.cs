/*
 * Sends JSON requests to the REST API and deserializes each reply into an ApiResponse envelope.
 * CreateRequest adds the session bearer token, Post writes the body, ReadResponse returns the
 * reply text even for HTTP error statuses, and PostData reduces the envelope to its data.
 */
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace JiasuqiClient {
    public static class ApiClient {
        private static readonly JavaScriptSerializer Serializer = new JavaScriptSerializer();

        static ApiClient() {
            // Adds TLS 1.2 to the process-wide protocol set, which affects every HttpWebRequest in
            // the app.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
        }

        public static string BaseUrl {
            get { return System.Environment.GetEnvironmentVariable("JIASUQI_API_URL") ?? "https://vpn.example/api/"; }
        }

        private static HttpWebRequest CreateRequest(string path, string method) {
            // The path is appended with no separator, so a base URL taken from the environment
            // needs its own trailing slash.
            var req = (HttpWebRequest)WebRequest.Create(BaseUrl + path);
            req.Method = method;
            req.ContentType = "application/json; charset=utf-8";
            req.Accept = "application/json";
            req.Timeout = 15000;
            req.ReadWriteTimeout = 30000;
            if (!string.IsNullOrEmpty(Session.Token)) {
                req.Headers["Authorization"] = "Bearer " + Session.Token;
            }
            return req;
        }

        private static string ReadResponse(HttpWebRequest req) {
            try {
                using (var resp = (HttpWebResponse)req.GetResponse())
                using (var sr = new StreamReader(resp.GetResponseStream(), new UTF8Encoding(false))) {
                    return sr.ReadToEnd();
                }
            } catch (WebException ex) {
                // An HTTP error status still carries a body, which is returned so the caller can
                // read its code and msg. Failures with no response, such as timeouts, are
                // rethrown.
                if (ex.Response != null) {
                    using (var errResp = (HttpWebResponse)ex.Response)
                    using (var sr = new StreamReader(errResp.GetResponseStream(), new UTF8Encoding(false))) {
                        return sr.ReadToEnd();
                    }
                }
                throw;
            }
        }

        public static ApiResponse<T> Get<T>(string path) {
            var req = CreateRequest(path, "GET");
            string json = ReadResponse(req);
            return Serializer.Deserialize<ApiResponse<T>>(json);
        }

        public static ApiResponse<T> Post<T>(string path, object body) {
            var req = CreateRequest(path, "POST");
            string payload = Serializer.Serialize(body);
            byte[] data = Encoding.UTF8.GetBytes(payload);
            // ContentLength counts UTF-8 bytes, not characters, and must be set before
            // GetRequestStream.
            req.ContentLength = data.Length;
            using (var stream = req.GetRequestStream()) {
                stream.Write(data, 0, data.Length);
            }
            string json = ReadResponse(req);
            return Serializer.Deserialize<ApiResponse<T>>(json);
        }

        public static T PostData<T>(string path, object body) {
            var resp = Post<T>(path, body);
            // A nonzero code gives default(T), which is null for classes, so a failure and missing
            // data look alike to the caller.
            if (!resp.IsSuccess) return default(T);
            return resp.data;
        }
    }
}
