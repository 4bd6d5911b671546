/*
 * Connects an MSAL token cache to the encrypted settings in Common. After Initialize, MSAL calls
 * the before-access handler to load the stored cache and the after-access handler to store it. The
 * client id of the calling app picks the Graph or Exo slot, and any other client id is neither
 * loaded nor saved.
 */
using Microsoft.Identity.Client;

namespace Pririza.DorneTra
{
    internal class MsalCachePersister
    {
        //
        // Methods
        //

        public void Initialize(ITokenCache cache)
        {
            cache.SetBeforeAccess(BeforeAccessNotification);
            cache.SetAfterAccess(AfterAccessNotification);
        }


        void BeforeAccessNotification(TokenCacheNotificationArgs args)
        {
            switch (args.ClientId)
            {
                case Constants._ApplicationId:
                    // False keeps what is already in memory and merges the stored data into it.
                    args.TokenCache.DeserializeMsalV3(Common.MsalCacheGetProtectedData(Common.MsalCacheType.Graph), false);
                    break;
                case Constants._ApplicationExoId:
                    args.TokenCache.DeserializeMsalV3(Common.MsalCacheGetProtectedData(Common.MsalCacheType.Exo), false);
                    break;
            }
        }


        void AfterAccessNotification(TokenCacheNotificationArgs args)
        {
            // Writes only when MSAL changed the cache; a cache with no tokens left clears the
            // stored setting.
            if (args.HasStateChanged)
            {
                switch (args.ClientId)
                {
                    case Constants._ApplicationId:
                        Common.MsalCacheSetProtectedData(args.HasTokens ? args.TokenCache.SerializeMsalV3() : null, Common.MsalCacheType.Graph);
                        break;
                    case Constants._ApplicationExoId:
                        Common.MsalCacheSetProtectedData(args.HasTokens ? args.TokenCache.SerializeMsalV3() : null, Common.MsalCacheType.Exo);
                        break;
                }
            }
        }
    }
}
