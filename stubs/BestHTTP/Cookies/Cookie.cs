// Stand-in for BestHTTP's cookie: a name and a value sent with the request.
namespace BestHTTP.Cookies
{
    public sealed class Cookie
    {
        public string Name { get; }
        public string Value { get; }

        public Cookie(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}
