/*
 * Contract for a client of a store and order provider API, covering store status, holiday hours,
 * order actions, cart and delivery updates, and menus. Each operation has a blocking form and an
 * async Task form, and T is the result type the implementer picks.
 */
using System.Threading.Tasks;
namespace ClientCoreEx.ProviderClient
{
    public interface IProviderClient<T>
    {
        T GetStore(string storeId);

        Task<T> GetStoreAsync(string storeId);

        T GetRestaurantStatus(string storeId);

        Task<T> GetRestaurantStatusAsync(string storeId);

        /// <summary>
        /// Status, pause time and reason are plain strings; the contract fixes no format for them.
        /// </summary>
        T SetRestaurantStatus(string storeId, string status, string paused_until, string reason);

        Task<T> SetRestaurantStatusAsync(string storeId, string status, string paused_until, string reason);

        T GetHolidayHours(string storeId);

        Task<T> GetHolidayHoursAsync(string storeId);

        T SetHolidayHours(string storeId, string holidayHours);

        Task<T> SetHolidayHoursAsync(string storeId, string holidayHours);

        T GetActiveCreatedOrders(string storeId);

        Task<T> GetActiveCreatedOrdersAsync(string storeId);

        T GetLatestCanceledOrders(string storeId);

        Task<T> GetLatestCanceledOrdersASync(string storeId);

        T GetOrderDetail(string orderId);

        Task<T> GetOrderDetailAsync(string orderId);

        T AcceptOrder(string orderId);

        Task<T> AcceptOrderAsync(string orderId);

        T DenyOrder(string orderId);

        Task<T> DenyOrderAsync(string orderId);

        T CancelOrder(string orderId);

        Task<T> CancelOrderAsync(string orderId);

        /// <summary>
        /// Request bodies are passed as prebuilt strings rather than typed objects.
        /// </summary>
        T SetPatchCart(string orderId, string requestBody);

        Task<T> SetPatchCartAsync(string orderId, string requestBody);

        T SetRestaurantDelivery(string orderId, string requestBody);

        Task<T> SetRestaurantDeliveryAsync(string orderId, string requestBody);

        T GetMenus(string storeId, string menuType);

        /// <summary>
        /// Unlike its blocking counterpart, this returns Task&lt;string&gt; whatever T is.
        /// </summary>
        Task<string> GetMenusAsync(string storeId, string menuType);

        T UploadMenu(string storeId, string requestBody);

        Task<T> UploadMenuAsync(string storeId, string requestBody);

        T UpdateMenuItem(string storeId, string menuItemId, string requestBody);

        Task<T> UpdateMenuItemAsync(string storeId, string menuItemId, string requestBody);
    }
}
