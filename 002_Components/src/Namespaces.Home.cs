// Namespaces that the home, entrance, settings, user and table files import and use nothing from.
namespace CSMJ.Room.PiaoView { }
namespace Lib.Event { }
namespace TheGoldenMatches.Core { }
namespace MyUnityEngine { }
namespace CoreData.Extend { }
namespace Nornerio.Bamboo.Rx { }
namespace Nornerio.Bamboo.UI { }
namespace Nornerio.Bamboo.License { }
namespace UiStoredItem { }
// Namespaces of outside libraries that these files import and use nothing from (JetBrains' annotations, Cysharp's
// UniTask, UniRx's async extensions, the Cheers inspector attributes, crookshanks); declared here, as a namespace
// without types is not seen in another assembly.
namespace JetBrains.Annotations { }
namespace Cysharp.Threading.Tasks { }
namespace UniRx.Async { }
namespace Cheers { }
namespace com.rugbbyli.crookshanks { }
