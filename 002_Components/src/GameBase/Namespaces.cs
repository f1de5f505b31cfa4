// Namespaces that RoomCommBase imports; nothing from them is used yet.
namespace NetCommon { }
namespace GameData.Protocols { }
namespace nornerio.game { }
namespace Components.GameLib.GameEngine.Network { }
