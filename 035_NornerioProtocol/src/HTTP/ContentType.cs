/*
 * Body encodings; Undefined (0) is used by requests without a body.
 */
namespace Nornerio.Protocol.HTTP
{
    public enum ContentType
    {
        Undefined = 0,
        Json,
        Edn,
        FormUrlEncoded
    }
}
