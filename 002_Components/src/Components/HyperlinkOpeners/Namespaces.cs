// Namespace that the prop buy opener imports; nothing from it is used.
namespace Nornerio.Unishare.Uniface { }
