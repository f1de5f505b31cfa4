// Namespace that the HTTP callers import; nothing from it is used yet.
namespace Nornerio.Protocol.HTTP.HTTPMT { }
