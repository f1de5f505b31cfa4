// Namespaces of UI helpers that the reset password views import; nothing from them is used.
namespace UIKit { }
namespace Carrot { }
