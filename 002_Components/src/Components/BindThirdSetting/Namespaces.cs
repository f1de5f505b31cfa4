// Namespaces that TopicApp/Data/ClientData, which an account deletion request carries, imports; nothing from
// them is used.
namespace MyUnityEngine { }
namespace UniRx.Async { }
