// Stands in for the Windows Store purchase service, reached through AED.Store.CurrentApp: purchases and the
// user's collection as MainPage asks for them. Nothing is ever bought or owned, so ads stay on.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AED.Store
{
    public static class CurrentApp
    {
        public class UserCollection
        {
            public IReadOnlyDictionary<string, object> Products = new Dictionary<string, object>();
        }

        public static Task<UserCollection> GetUserCollectionAsync(string productId)
        {
            return Task.FromResult(new UserCollection());
        }

        public static Task RequestProductPurchaseAsync(string productId)
        {
            return Task.CompletedTask;
        }
    }
}
