// Stand-in for the Facebook SDK for Unity (Facebook.Unity results): the answers FB hands to callbacks.
namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }

        string RawResult { get; }

        bool Cancelled { get; }
    }

    public interface IGraphResult : IResult
    {
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IAccessTokenRefreshResult : IResult
    {
    }

    public interface IAppLinkResult : IResult
    {
    }

    public class FacebookResult : IGraphResult, ILoginResult, IAccessTokenRefreshResult, IAppLinkResult
    {
        /// <summary>
        /// Error and Cancelled are taken as given here, whereas the SDK's results read them from
        /// the raw response.
        /// </summary>
        public FacebookResult(string rawResult, string error, bool cancelled)
        {
            this.RawResult = rawResult;
            this.Error = error;
            this.Cancelled = cancelled;
        }

        public string Error { get; private set; }

        public string RawResult { get; private set; }

        public bool Cancelled { get; private set; }
    }
}
