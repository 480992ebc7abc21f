// A stand-in for the Dorvilix order server and the provider's OAuth token endpoint, neither of which
// can be reached from here. It is not the real service: it keeps stores.json and the uploaded menus in
// memory and answers on loopback only.
// Start: dotnet run --project stubs/DorvilixStandIn -- <port> <clientId> <clientSecret>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;

namespace DorvilixStandIn
{
    public static class StandIn
    {
        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]), args[1], args[2]).WaitForShutdown();
        }

        /// <summary> Starts the stand-in on 127.0.0.1 (port 0: a free port, read back from Urls). </summary>
        public static WebApplication Start(int port, string clientId, string clientSecret)
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            var app = builder.Build();
            var stores = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "stores.json"))).AsArray();
            var menus = new Dictionary<(string StoreId, string MenuType), JsonObject>();
            JsonNode Store(string storeId) => stores.FirstOrDefault(s => (string)s["id"] == storeId);
            async System.Threading.Tasks.Task<JsonObject> ReadObject(HttpRequest request)
            {
                try { return JsonNode.Parse(await new StreamReader(request.Body).ReadToEndAsync()) as JsonObject; }
                catch (System.Text.Json.JsonException) { return null; }
            }

            app.MapPost("/oauth/v2/token", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                if (form["client_id"] != clientId || form["client_secret"] != clientSecret)
                    return Results.Json(new JsonObject { ["error"] = "invalid_client" }, statusCode: 401);
                if (form["grant_type"] != "client_credentials" && form["grant_type"] != "authorization_code")
                    return Results.Json(new JsonObject { ["error"] = "unsupported_grant_type" }, statusCode: 400);
                if (form["grant_type"] == "authorization_code" && string.IsNullOrEmpty(form["code"]))
                    return Results.Json(new JsonObject { ["error"] = "invalid_grant" }, statusCode: 400);
                return Results.Json(new JsonObject
                {
                    ["access_token"] = Guid.NewGuid().ToString("N"),
                    ["token_type"] = "Bearer",
                    ["expires_in"] = 2592000,
                    ["scope"] = (string)form["scope"]
                });
            });

            app.MapGet("/Uber/index.php/StoreController/get_store/{storeId}", (string storeId) =>
                Store(storeId) is JsonNode store ? Results.Json(store) : Results.NotFound());

            app.MapPost("/Uber/index.php/OrderController/upload_menu/{storeId}", async (string storeId, HttpRequest request) =>
            {
                if (Store(storeId) == null) return Results.NotFound();
                var menu = await ReadObject(request);
                if (menu?["menu_type"] is not JsonValue type || type.GetValueKind() != System.Text.Json.JsonValueKind.String
                    || menu["items"] is not JsonArray items || items.Any(i => i is not JsonObject || i["id"] == null))
                    return Results.BadRequest(new JsonObject { ["error"] = "invalid_menu" });
                lock (menus) menus[(storeId, (string)type)] = menu;
                return Results.Json(new JsonObject { ["result"] = "uploaded", ["store_id"] = storeId, ["menu_type"] = (string)type, ["items"] = items.Count });
            });

            app.MapGet("/Uber/index.php/OrderController/get_menu/{storeId}/{menuType}", (string storeId, string menuType) =>
            {
                lock (menus) return menus.TryGetValue((storeId, menuType), out var menu) ? Results.Text(menu.ToJsonString(), "application/json") : Results.NotFound();
            });

            app.MapPost("/Uber/index.php/OrderController/update_item/{storeId}/{menuItemId}", async (string storeId, string menuItemId, HttpRequest request) =>
            {
                var change = await ReadObject(request);
                if (change == null) return Results.BadRequest(new JsonObject { ["error"] = "invalid_item" });
                lock (menus)
                {
                    var found = menus.Where(m => m.Key.StoreId == storeId).SelectMany(m => m.Value["items"].AsArray())
                        .Where(i => i["id"]?.ToString() == menuItemId).ToList();
                    foreach (var item in found)
                        foreach (var field in change)
                            item[field.Key] = field.Value?.DeepClone();
                    return found.Count == 0 ? Results.NotFound() : Results.Text(found[0].ToJsonString(), "application/json");
                }
            });

            app.Start();
            return app;
        }
    }
}
