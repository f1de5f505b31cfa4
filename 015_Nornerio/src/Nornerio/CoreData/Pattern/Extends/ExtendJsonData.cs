using LitJson;

namespace Nornerio.CoreData.Pattern.Extends
{
    public static class ExtendJsonData
    {
        /// <summary>
        /// False for a missing key and for data that is not a JSON object.
        /// </summary>
        public static bool TryGetValue(this JsonData data, string key, out JsonData value)
        {
            if (data != null && data.IsObject && data.ContainsKey(key))
            {
                value = data[key];
                return true;
            }
            value = null;
            return false;
        }
    }
}
