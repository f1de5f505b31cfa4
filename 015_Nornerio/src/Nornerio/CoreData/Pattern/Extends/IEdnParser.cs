/*
 * Parser contract adding a generic Parse of a string into T.
 */
namespace Nornerio.CoreData.Pattern.Extends
{
    public interface IEdnParser : IParser
    {
        T Parse<T>(string str);
    }
}
