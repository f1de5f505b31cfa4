// Namespaces that the server-event files import; nothing from them is used yet.
namespace Servers { }
namespace Plugins.Utils { }
namespace GameBase.CrossPlatform { }
namespace Nornerio.Bamboo.Event { }
namespace Nornerio.Bamboo.IO { }
