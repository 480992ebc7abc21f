/*
 * Implements the string-typed provider client over HTTP against one configurable base URL. Only
 * four async members do work: menu fetch, store fetch, menu item update and menu upload. Every
 * other member, including every synchronous one, throws NotSupportedException. Each working method
 * builds its URL by plain string concatenation, creates a new RestClient for that one call, and
 * sends a GET, or a POST with a JSON body. A failed response raises a generic Exception; otherwise
 * the raw response body comes back as a string. BaseUrl is the only shared state, and it is read
 * again on each call.
 */
using ClientCoreEx.ProviderClient;
using RestSharp;
using System;
using System.Threading.Tasks;

namespace Dorvilix.ProviderClient
{
    /// <summary>
    /// All interface members are implemented explicitly, so callers can reach them only through an
    /// IProviderClient&lt;string&gt; reference, not through a DorvilixProviderClient variable.
    /// </summary>
    public class DorvilixProviderClient : IProviderClient<string>
    {
        /// <summary>
        /// Paths are appended straight after this value with no separator, so it must be absolute
        /// and end with a slash. Otherwise new Uri throws UriFormatException, or the path segments
        /// run together.
        /// </summary>
        public string BaseUrl { get; set; } = "https://orders.example/Uber/index.php/";

        string IProviderClient<string>.AcceptOrder(string orderId)
        {
            // The synchronous members and most async members reject every call outright, so
            // callers must use only the four working async methods.
            throw new NotSupportedException();
        }

        Task<string> IProviderClient<string>.AcceptOrderAsync(string orderId)
        {
            throw new NotSupportedException();
        }

        string IProviderClient<string>.CancelOrder(string orderId)
        {
            throw new NotSupportedException();
        }

        Task<string> IProviderClient<string>.CancelOrderAsync(string orderId)
        {
            throw new NotSupportedException();
        }

        string IProviderClient<string>.DenyOrder(string orderId)
        {
            throw new NotSupportedException();
        }

        Task<string> IProviderClient<string>.DenyOrderAsync(string orderId)
        {
            throw new NotSupportedException();
        }

        string IProviderClient<string>.GetActiveCreatedOrders(string storeId)
        {
            throw new NotSupportedException();
        }

        Task<string> IProviderClient<string>.GetActiveCreatedOrdersAsync(string storeId)
        {
            throw new NotSupportedException();
        }

        string IProviderClient<string>.GetHolidayHours(string storeId)
        {
            throw new NotSupportedException();
        }

        Task<string> IProviderClient<string>.GetHolidayHoursAsync(string storeId)
        {
            throw new NotSupportedException();
        }

        string IProviderClient<string>.GetLatestCanceledOrders(string storeId)
        {
            throw new NotSupportedException();
        }

        Task<string> IProviderClient<string>.GetLatestCanceledOrdersASync(string storeId)
        {
            throw new NotSupportedException();
        }

        string IProviderClient<string>.GetMenus(string storeId, string menuType)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Sends a GET and returns the menu body text exactly as the server sent it, without
        /// parsing it.
        /// </summary>
        async Task<string> IProviderClient<string>.GetMenusAsync(string storeId, string menuType)
        {
            // Arguments are inserted without escaping, so a storeId containing "/" adds extra path
            // segments. For storeId "42" and menuType "A", the path becomes BaseUrl +
            // "OrderController/get_menu/42/A".
            string url = BaseUrl + "OrderController/get_menu/" + storeId + "/" + menuType;
            Uri uri = new Uri(url);
            // The client and request both get the full absolute URI, so the request resolves to
            // exactly the concatenated URL.
            var client = new RestClient(uri);
            var request = new RestRequest(uri, Method.Get);
            var response = await client.ExecuteAsync(request);
            // ExecuteAsync reports HTTP and transport failures through the response object rather
            // than by throwing. This check turns any non-success into an exception whose message
            // carries only the URL, not the status or body.
            if (response.IsSuccessful == false)
            {
                throw new Exception("Execute Exception:" + uri.OriginalString);
            }
            return response.Content;
        }

        string IProviderClient<string>.GetOrderDetail(string orderId)
        {
            throw new NotSupportedException();
        }

        Task<string> IProviderClient<string>.GetOrderDetailAsync(string orderId)
        {
            throw new NotSupportedException();
        }

        string IProviderClient<string>.GetRestaurantStatus(string storeId)
        {
            throw new NotSupportedException();
        }

        Task<string> IProviderClient<string>.GetRestaurantStatusAsync(string storeId)
        {
            throw new NotSupportedException();
        }

        string IProviderClient<string>.GetStore(string storeId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Follows the same GET pattern as the menu fetch, addressing
        /// StoreController/get_store/{storeId}.
        /// </summary>
        async Task<string> IProviderClient<string>.GetStoreAsync(string storeId)
        {
            string url = BaseUrl + "StoreController/get_store/" + storeId;
            Uri uri = new Uri(url);
            var client = new RestClient(uri);
            var request = new RestRequest(uri, Method.Get);
            var response = await client.ExecuteAsync(request);
            if (response.IsSuccessful == false)
            {
                throw new Exception("Execute Exception:" + uri.OriginalString);
            }
            return response.Content;
        }

        string IProviderClient<string>.SetHolidayHours(string storeId, string holidayHours)
        {
            throw new NotSupportedException();
        }

        Task<string> IProviderClient<string>.SetHolidayHoursAsync(string storeId, string holidayHours)
        {
            throw new NotSupportedException();
        }

        string IProviderClient<string>.SetPatchCart(string orderId, string requestBody)
        {
            throw new NotSupportedException();
        }

        Task<string> IProviderClient<string>.SetPatchCartAsync(string orderId, string requestBody)
        {
            throw new NotSupportedException();
        }

        string IProviderClient<string>.SetRestaurantDelivery(string orderId, string requestBody)
        {
            throw new NotSupportedException();
        }

        Task<string> IProviderClient<string>.SetRestaurantDeliveryAsync(string orderId, string requestBody)
        {
            throw new NotSupportedException();
        }

        string IProviderClient<string>.SetRestaurantStatus(string storeId, string status, string paused_until, string reason)
        {
            throw new NotSupportedException();
        }

        Task<string> IProviderClient<string>.SetRestaurantStatusAsync(string storeId, string status, string paused_until, string reason)
        {
            throw new NotSupportedException();
        }

        string IProviderClient<string>.UpdateMenuItem(string storeId, string menuItemId, string requestBody)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// POSTs requestBody to OrderController/update_item/{storeId}/{menuItemId} and returns the
        /// server's reply text.
        /// </summary>
        async Task<string> IProviderClient<string>.UpdateMenuItemAsync(string storeId, string menuItemId, string requestBody)
        {
            string url = BaseUrl + "OrderController/update_item/" + storeId + "/" + menuItemId;
            Uri uri = new Uri(url);
            var client = new RestClient(uri);
            var request = new RestRequest(uri, Method.Post);
            // In RestSharp, a RequestBody parameter uses its name as the content type. The
            // caller's string is therefore sent unchanged as an application/json body and is not
            // serialized again.
            request.AddParameter("application/json", requestBody, ParameterType.RequestBody);
            var response = await client.ExecuteAsync(request);
            if (response.IsSuccessful == false)
            {
                // Any non-success status, such as a 4xx rejection of the JSON body, ends here. The
                // server's response content is discarded.
                throw new Exception("Execute Exception:" + uri.OriginalString);
            }
            return response.Content;
        }

        string IProviderClient<string>.UploadMenu(string storeId, string requestBody)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Uses the same POST-with-JSON flow as the item update, but for the whole menu at
        /// OrderController/upload_menu/{storeId}.
        /// </summary>
        async Task<string> IProviderClient<string>.UploadMenuAsync(string storeId, string requestBody)
        {
            string url = BaseUrl + "OrderController/upload_menu/" + storeId;
            Uri uri = new Uri(url);
            var client = new RestClient(uri);
            var request = new RestRequest(uri, Method.Post);
            request.AddParameter("application/json", requestBody, ParameterType.RequestBody);
            var response = await client.ExecuteAsync(request);
            if (response.IsSuccessful == false)
            {
                throw new Exception("Execute Exception:" + uri.OriginalString);
            }
            // Returns the body text unchanged on success, leaving any interpretation of the upload
            // result to the caller.
            return response.Content;
        }
    }
}
