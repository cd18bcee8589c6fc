/*
 * The device's HTTPS API. Bodies are JSON in both directions; any 2xx succeeds, anything else, and
 * a missing or unreadable body where a value is expected, throws ApiException. Transport failures
 * pass through as they are.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;

namespace DRARIDEXFlaskClient.API
{
    /// <summary>
    /// Each public method maps one endpoint onto Send or Send&lt;T&gt;. Methods returning a plain
    /// Task only need a 2xx status. Typed ones also need a body that parses to a non-null value.
    /// </summary>
    public class Client
    {
        private readonly string baseUrl;
        private readonly System.Net.Http.HttpClient httpClient;

        public Client(string baseUrl, System.Net.Http.HttpClient httpClient)
        {
            this.baseUrl = baseUrl.TrimEnd('/');
            this.httpClient = httpClient;
        }

        public Task<Edge> EdgeAsync() => Send<Edge>(HttpMethod.Get, "/api/health/edge");
        public Task<Cloud> CloudAsync() => Send<Cloud>(HttpMethod.Get, "/api/health/cloud");
        public Task<LicenseState> LicenseGETAsync() => Send<LicenseState>(HttpMethod.Get, "/api/license");
        public Task<Login> LicensePOSTAsync(LicenseRegisterRequest body) => Send<Login>(HttpMethod.Post, "/api/license", body);
        public Task LicensePOST2Async(TokenRequest body) => Send(HttpMethod.Post, "/api/token/license", body);
        public Task<TokenCreation> UserAsync(TokenRequest body) => Send<TokenCreation>(HttpMethod.Post, "/api/token/user", body);
        public Task SessionPOSTAsync(Login body) => Send(HttpMethod.Post, "/api/session", body);
        public Task<CurrentUser> SessionGETAsync() => Send<CurrentUser>(HttpMethod.Get, "/api/session");
        public Task<ICollection<User>> UsersAllAsync() => Send<ICollection<User>>(HttpMethod.Get, "/api/users");
        public Task<Login> UsersPOSTAsync(UserCreation body) => Send<Login>(HttpMethod.Post, "/api/users", body);
        /// <summary>
        /// EscapeDataString keeps the id inside one path segment; a '/' in it becomes %2F instead
        /// of adding a segment.
        /// </summary>
        public Task UsersDELETE2Async(string id) => Send(HttpMethod.Delete, "/api/users/" + Uri.EscapeDataString(id));
        public Task<PurgeResponse> AutomaticAsync() => Send<PurgeResponse>(HttpMethod.Post, "/api/reset/automatic");
        public Task<PurgeResponse> ManualAsync(ManualPurge body) => Send<PurgeResponse>(HttpMethod.Post, "/api/reset/manual", body);
        public Task<FileUploadSuccess> RequestsAsync() => Send<FileUploadSuccess>(HttpMethod.Post, "/api/support/requests");
        public Task RebootAsync() => Send(HttpMethod.Post, "/api/reboot");
        public Task<ICollection<SavedNetwork>> NetworksAllAsync() => Send<ICollection<SavedNetwork>>(HttpMethod.Get, "/api/networks");
        public Task<SavedNetwork> NetworksPUTAsync(NewNetwork body) => Send<SavedNetwork>(HttpMethod.Put, "/api/networks", body);
        /// <summary>
        /// An int needs no escaping, so it is appended as is.
        /// </summary>
        public Task NetworksDELETEAsync(int id) => Send(HttpMethod.Delete, "/api/networks/" + id);
        public Task<CurrentConnection> ConnectionGETAsync() => Send<CurrentConnection>(HttpMethod.Get, "/api/connection");
        public Task<CurrentConnection> ConnectionPUTAsync(PutConnection body) => Send<CurrentConnection>(HttpMethod.Put, "/api/connection", body);
        public Task ConnectionDELETEAsync() => Send(HttpMethod.Delete, "/api/connection");
        public Task<ICollection<VisibleAP>> ScanAsync() => Send<ICollection<VisibleAP>>(HttpMethod.Get, "/api/connection/scan");

        /// <summary>
        /// Returns the status with the text so that Send&lt;T&gt; can attach it to parse and
        /// empty-body errors.
        /// </summary>
        private async Task<(int Status, string Text)> Send(HttpMethod method, string path, object? body = null)
        {
            using var request = new HttpRequestMessage(method, baseUrl + path);
            if (body != null)
            {
                // Only requests given a body get content, sent as JSON; the others go out with no
                // content.
                request.Content = JsonContent.Create(body, body.GetType());
            }

            using var response = await httpClient.SendAsync(request);
            // The body is read before the status is checked, but an error thrown below keeps only
            // the status code, not this text.
            string text = await response.Content.ReadAsStringAsync();
            int status = (int)response.StatusCode;
            // Any 2xx passes, so a 204 with no body succeeds for untyped calls. A 404 or 500
            // throws with StatusCode set to that value.
            if (status < 200 || status > 299)
            {
                throw new ApiException($"The HTTP status code of the response was not expected ({status}).", status);
            }
            return (status, text);
        }

        /// <summary>
        /// Typed variant: runs Send, then requires the body to become a T.
        /// </summary>
        private async Task<T> Send<T>(HttpMethod method, string path, object? body = null)
        {
            var (status, text) = await Send(method, path, body);
            T? value;
            try
            {
                // A blank body gives default, which is null for these reference types, so the last
                // line throws the empty-body error. A body of the JSON literal null ends the same
                // way.
                value = string.IsNullOrWhiteSpace(text) ? default : JsonSerializer.Deserialize<T>(text);
            }
            catch (JsonException e)
            {
                // Wrapped with the status the device sent, for example 200, and the JsonException
                // kept as the inner exception.
                throw new ApiException("Could not deserialize the response body.", status, e);
            }
            return value ?? throw new ApiException("The response body was empty.", status);
        }
    }
}
