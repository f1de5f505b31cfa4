/*
 * Response formats; Undefined (0) is used where no format is set.
 */
namespace Nornerio.Protocol.HTTP
{
    public enum AcceptType
    {
        Undefined = 0,
        Json,
        Edn
    }
}
