// Namespaces that the record manager files import and use nothing from (the game's protobuf messages, Google's
// protobuf runtime, the CheerNow libraries); declared here, as a namespace without types is not seen in another
// assembly.
namespace Proto.Common { }
namespace Google.Protobuf { }
namespace CheerNow { }
namespace CheerNow.XEvent { }
