// Namespaces that request files import; nothing from them is used yet.
namespace Nornerio.Protocol.PullAPI.Processor { }
namespace Nornerio.Protocol.PullAPI.Service { }
namespace Nornerio.Protocol.PullAPI.Query { }
