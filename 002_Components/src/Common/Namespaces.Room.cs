// Namespaces that the room's files import, declared here until the types the files use from them are written;
// some files import one and use nothing from it.
namespace ChinesePokerAI.SDH { }
namespace ViewComponents.Data { }
namespace PokerGames.GuanDan.Scripts { }
namespace PDK { }
namespace Parsers { }
namespace Nornerio.UI.ClojureTool.Delegates { }
