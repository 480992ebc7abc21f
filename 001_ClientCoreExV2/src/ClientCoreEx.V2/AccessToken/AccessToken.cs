/*
 * Obtains an access token by posting form-encoded client credentials to a token endpoint and
 * returns it as a "type token" string for an Authorization header. GetIntegratorProviderToken adds
 * an encoded authorization code and redirect URI to the form and hands off to GetProviderToken.
 * GetProviderToken builds the body, sends it with RestSharp and deserializes the JSON reply into
 * AccessToken. A reply with no content or a failed status is logged and raised as
 * AccessTokenException, whose message holds the url and the response body.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Net;
using System.Threading.Tasks;

namespace ClientCoreEx.AccessToken
{

    public class AccessTokenException : Exception
    {
        public AccessTokenException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Maps the token endpoint's snake_case JSON fields onto properties through their JsonProperty
    /// names.
    /// </summary>
    public class AccessToken
    {
        [JsonProperty("access_token")]
        public string Token { get; set; }
        [JsonProperty("token_type")]
        public string TokenType { get; set; }
        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }
        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }
        [JsonProperty("scope")]
        public string Scope { get; set; }
        [JsonProperty("create_time")]
        public string CretaeTime { get; set; }
        [JsonProperty("expires_time")]
        public string ExpiresTime { get; set; }
        /// <summary>
        /// Keeps 3600 when the reply has no prepared_refresh_in field, since the deserializer
        /// leaves unmatched properties at their initial value.
        /// </summary>
        [JsonProperty("prepared_refresh_in")]
        public int PreparedRefreshIn { get; set; } = 3600;

        public static async Task<string> GetIntegratorProviderToken(string url, string clientId, string clientSecret, string grant_type, string clientScope, string code, string redirect_uri = "https://store.example/Uber/index.php/StoreController/my_code")
        {
            // The extra fields begin with '&' because GetProviderToken appends them directly after
            // the scope value.
            return await GetProviderToken(url, clientId, clientSecret, grant_type, clientScope, "&code=" + WebUtility.UrlEncode(code) + "&redirect_uri=" + WebUtility.UrlEncode(redirect_uri));
        }

        public static async Task<string> GetProviderToken(string url, string clientId, string clientSecret, string grant_type, string clientScope, string parameter = "")
        {
            Serilog.Log.Information("GetProviderToken(" + url + "," + clientId + ",***," + grant_type + "," + clientScope + "," + parameter + ")");
            Uri uri = new Uri(url);
            var client = new RestClient(uri);
            var request = new RestRequest(uri, Method.Post);
            // Each value here is URL-encoded, but parameter is appended verbatim, so callers must
            // encode it themselves and start it with '&'; the default empty string adds nothing.
            string _params = "grant_type=" + WebUtility.UrlEncode(grant_type) + "&client_id=" + WebUtility.UrlEncode(clientId) + "&client_secret=" + WebUtility.UrlEncode(clientSecret) + "&scope=" + WebUtility.UrlEncode(clientScope) + parameter;
            request.AddParameter("application/x-www-form-urlencoded", _params, ParameterType.RequestBody);
            Serilog.Log.Information("client.ExecuteAsync");
            RestResponse response = await client.ExecuteAsync(request);
            Serilog.Log.Information(response?.Content != null ? "GetProviderToken response received." : "GetProviderToken Fail.");
            if (response?.Content != null && response.IsSuccessful)
            {
                AccessToken accessToken = JsonConvert.DeserializeObject<AccessToken>(response.Content);
                var tokenCreateTime = DateTime.Now;
                // For example, an ExpiresIn of 3600 at a local time of 10:00 gives an expiry of
                // 11:00, and both times are stored in round-trip "O" format.
                var expiresTime = tokenCreateTime.AddSeconds(accessToken.ExpiresIn);
                accessToken.CretaeTime = tokenCreateTime.ToString("O");
                accessToken.ExpiresTime = expiresTime.ToString("O");
                // A TokenType of "Bearer" yields "Bearer " followed by the token.
                return accessToken.TokenType + " " + accessToken.Token;
            }
            Serilog.Log.Error(url + ": " + response?.Content + ".");
            throw new AccessTokenException(url + ": " + response?.Content + ".");
        }
    }
}
