// Namespace that request files import; nothing from it is used yet.
namespace Nornerio.CoreData.Pattern.Comm { }
