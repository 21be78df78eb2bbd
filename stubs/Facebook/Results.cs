// Stand-in for the Facebook SDK for Unity (Facebook.Unity results): the answers FB hands to callbacks.
namespace Facebook.Unity
{
    using System.Collections.Generic;
    using LitJson;

    public interface IResult
    {
        string Error { get; }

        IDictionary<string, object> ResultDictionary { get; }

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
        public FacebookResult(string rawResult, string error, bool cancelled)
        {
            this.RawResult = rawResult;
            this.Error = error;
            this.Cancelled = cancelled;
        }

        public string Error { get; private set; }

        public string RawResult { get; private set; }

        public bool Cancelled { get; private set; }

        // The raw JSON as dictionaries, lists, strings, longs, doubles and bools; null unless it is a JSON object.
        public IDictionary<string, object> ResultDictionary
        {
            get
            {
                if (string.IsNullOrEmpty(this.RawResult))
                {
                    return null;
                }

                return ToPlain(JsonMapper.ToObject(this.RawResult)) as IDictionary<string, object>;
            }
        }

        public override string ToString()
        {
            return this.RawResult;
        }

        private static object ToPlain(JsonData data)
        {
            if (data == null)
            {
                return null;
            }

            switch (data.GetJsonType())
            {
                case JsonType.Object:
                    Dictionary<string, object> dictionary = new Dictionary<string, object>();
                    foreach (string key in data.Keys)
                    {
                        dictionary[key] = ToPlain(data[key]);
                    }

                    return dictionary;
                case JsonType.Array:
                    List<object> list = new List<object>();
                    for (int i = 0; i < data.Count; i++)
                    {
                        list.Add(ToPlain(data[i]));
                    }

                    return list;
                case JsonType.String:
                    return (string)data;
                case JsonType.Int:
                    return (long)(int)data;
                case JsonType.Long:
                    return (long)data;
                case JsonType.Double:
                    return (double)data;
                case JsonType.Boolean:
                    return (bool)data;
                default:
                    return null;
            }
        }
    }
}
