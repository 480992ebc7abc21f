using System;
using System.Linq;
using System.Threading.Tasks;
using ClientCoreEx.AccessToken;
using ClientCoreEx.ProviderClient;
using Dorvilix.ProviderClient;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Libraries.Tests
{
    /// <summary> Token and order server calls, against the stand-in started on a free loopback port. </summary>
    public class ServerCallTests : IAsyncDisposable
    {
        // base64-style, as issued secrets often are: "+", "/" and "=" must be form-encoded
        private const string Secret = "q7+Xk/2=";
        private readonly WebApplication standIn = DorvilixStandIn.StandIn.Start(0, "client-1", Secret);
        private readonly IProviderClient<string> client;
        private string TokenUrl => standIn.Urls.First() + "/oauth/v2/token";

        public ServerCallTests()
        {
            // The client appends controller paths such as StoreController/get_store/{storeId} to
            // this base URL.
            client = new DorvilixProviderClient { BaseUrl = standIn.Urls.First() + "/Uber/index.php/" };
        }

        public ValueTask DisposeAsync() => standIn.DisposeAsync();

        [Fact]
        public async Task ProviderTokenIsTypeAndTokenAndAWrongSecretThrows()
        {
            var token = await AccessToken.GetProviderToken(TokenUrl, "client-1", Secret, "client_credentials", "menus");
            Assert.Matches("^Bearer [0-9a-f]{32}$", token);

            // A refused request surfaces as AccessTokenException, and its message carries both the
            // token URL and the server's error body.
            var refused = await Assert.ThrowsAsync<AccessTokenException>(() => AccessToken.GetProviderToken(TokenUrl, "client-1", "wrong", "client_credentials", "menus"));
            Assert.Contains(TokenUrl, refused.Message);
            Assert.Contains("invalid_client", refused.Message);
        }

        [Fact]
        public async Task IntegratorProviderTokenSendsTheCode()
        {
            var token = await AccessToken.GetIntegratorProviderToken(TokenUrl, "client-1", Secret, "authorization_code", "menus", "code-1");
            Assert.StartsWith("Bearer ", token);
        }

        [Fact]
        public async Task GetStoreReturnsTheStoreAndAnUnknownStoreThrows()
        {
            Assert.Equal("Dorvilix Noodle House", (string)JObject.Parse(await client.GetStoreAsync("1001"))["name"]);

            var failed = await Assert.ThrowsAsync<Exception>(() => client.GetStoreAsync("9999"));
            Assert.StartsWith("Execute Exception:", failed.Message);
            Assert.EndsWith("/StoreController/get_store/9999", failed.Message);
        }

        [Fact]
        public async Task UploadedMenuComesBack()
        {
            var menu = "{\"menu_type\":\"DELIVERY\",\"items\":[{\"id\":\"n1\",\"price\":100}]}";
            await client.UploadMenuAsync("1001", menu);
            Assert.True(JToken.DeepEquals(JObject.Parse(menu), JObject.Parse(await client.GetMenusAsync("1001", "DELIVERY"))));
        }

        [Fact]
        public async Task UpdatedMenuItemShowsInTheNextMenu()
        {
            await client.UploadMenuAsync("1002", "{\"menu_type\":\"PICKUP\",\"items\":[{\"id\":\"t1\",\"price\":50},{\"id\":\"t2\",\"price\":60}]}");
            // Only the given field is merged into the item with id t2, so t1 and the item order
            // stay as uploaded.
            await client.UpdateMenuItemAsync("1002", "t2", "{\"price\":65}");
            var items = JObject.Parse(await client.GetMenusAsync("1002", "PICKUP"))["items"];
            Assert.Equal(50, (int)items[0]["price"]);
            Assert.Equal(65, (int)items[1]["price"]);
        }
    }
}
