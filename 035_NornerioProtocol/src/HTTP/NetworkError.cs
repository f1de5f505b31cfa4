/*
 * Kinds of transport failure: an unusable network or a timeout.
 */
namespace Nornerio.Protocol.HTTP
{
    public enum NetworkError
    {
        BadNetwork,
        TimeOut
    }
}
