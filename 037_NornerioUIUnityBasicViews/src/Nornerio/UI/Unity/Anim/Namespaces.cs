// Namespace that the text and image syncers import; nothing from it is used yet.
namespace Nornerio.UI.Unity.Anim { }
