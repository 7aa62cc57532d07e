/*
 * Example menu that requests the app link on any platform and, on mobile builds only, fetches
 * deferred app link data; both results go to HandleResult.
 */
namespace Facebook.Unity.Example
{
    using UnityEngine;
    using UnityEngine.UI;

    internal class AppLinks : MenuBase
    {
        protected override void GetGui()
        {
            if (this.Button("Get App Link"))
            {
                FB.GetAppLink(this.HandleResult);
            }

            if (Constants.IsMobile
                && this.Button("Fetch Deferred App Link"))
            {
                FB.Mobile.FetchDeferredAppLinkData(this.HandleResult);
            }
        }
    }
}
