/*
 * Menu for app link data: one button fetches the current app link, and a second, shown only on
 * mobile, fetches deferred app link data.
 */
namespace Facebook.Unity.Example
{
    internal class AppLinks : MenuBase
    {
        public AppLinks()
            : base()
        {
        }

        protected override void GetGui()
        {
            if (this.Button("Get App Link"))
            {
                FB.GetAppLink(this.HandleResult);
            }

            if (Constants.IsMobile)
            {
                if (this.Button("Fetch Deferred App Link"))
                {
                    FB.Mobile.FetchDeferredAppLinkData(this.HandleResult);
                }
            }
        }
    }
}
