/*
 * A validator returns null to accept a response or an exception object to reject it.
 */
using System;
using Nornerio.Protocol.HTTP;

namespace Nornerio.Protocol.ResponseProtocol
{
    public interface IHttpResponseValidator : IResponseValidator
    {
        Exception Validate(IHttpResponse response);
    }
}
