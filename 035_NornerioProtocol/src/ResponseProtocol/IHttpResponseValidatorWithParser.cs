/*
 * The same validation contract, but the validator also receives a parser along with the response.
 */
using System;
using Nornerio.CoreData.Pattern.Extends;
using Nornerio.Protocol.HTTP;

namespace Nornerio.Protocol.ResponseProtocol
{
    public interface IHttpResponseValidatorWithParser : IResponseValidator
    {
        Exception Validate(IHttpResponse response,IParser parser);
    }
}
