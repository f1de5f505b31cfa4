using System.IO;

namespace Components.GameRecord
{
    /// <summary>Writes a record's body to a stream and reads it, or only its header, back.</summary>
    public interface ISerializer
    {
        GameRecordHeader DeserializeHeader(Stream stream);
        GameRecord Deserialize(Stream stream);
        void Serialize(GameRecord file, Stream stream);
    }
}
