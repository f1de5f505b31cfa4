/*
 * For responses where the request parses the text itself with the supplied parser.
 */
using Nornerio.CoreData.Pattern.Extends;

namespace Nornerio.Protocol.ResponseProtocol
{
    public interface IDynamicDataResponse<T> : IResponseType<T>
    {
        T Parse(IParser parser, string response);
    }
}
