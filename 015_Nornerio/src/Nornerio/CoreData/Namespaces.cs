// Namespaces that the app's files import, declared here until the types the files use from them are written;
// some files import one and use nothing from it.
namespace Nornerio.CoreData.Events { }
namespace Nornerio.CoreData.Events.Extends { }
namespace Nornerio.CoreData.Events.Extends.Legacy { }
namespace Nornerio.CoreData.Extend { }
namespace Nornerio.CoreData.Extend.Controllers.Sponsor { }
namespace Nornerio.CoreData.Hyperlink.Extends { }
namespace Nornerio.CoreData.Hyperlink.Extends.Query { }
namespace Nornerio.CoreData.Hyperlink.Extends.Types { }
namespace Nornerio.CoreData.Pay { }
namespace Nornerio.CoreData.StoredItem { }
namespace Nornerio.CoreData.StoredItem.Extends { }
namespace Nornerio.CoreData.StoredItem.Extends.Controllers { }
namespace Nornerio.CoreData.StoredItem.Extends.GameAction { }
namespace Nornerio.CoreData.StoredItem.Hub { }
