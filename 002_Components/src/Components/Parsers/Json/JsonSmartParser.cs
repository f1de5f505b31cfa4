using Nornerio.Bamboo.Parsers.JsonParser;

namespace Components.Parsers.Json
{
    /// <summary>
    /// Reads the servers' JSON replies as typed objects, by the bind names of their members ([CommField]).
    /// </summary>
    public static class JsonSmartParser
    {
        private static readonly Parser Parser = new Parser();

        /// <summary>The reply as a T; the default (null) when it is not one, the failure logged.</summary>
        public static T Parse<T>(string json)
        {
            Parser.Logger = App.logger;
            return Parser.TryParse<T>(json, out var result) ? result : default;
        }
    }
}
