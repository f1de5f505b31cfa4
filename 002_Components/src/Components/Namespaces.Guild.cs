// Namespaces that the chat files import and use nothing from.
namespace Generic { }
