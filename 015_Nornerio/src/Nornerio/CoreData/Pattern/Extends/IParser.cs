namespace Nornerio.CoreData.Pattern.Extends
{
    public interface IParser
    {
        /// <summary>
        /// False with default when the text cannot be read as T.
        /// </summary>
        bool TryParse<T>(string str, out T ret);
    }
}
