/*
 * Extends the binary format by appending a character block to the room info, so the block sits in
 * the uncompressed prefix after the room name and seat byte. The block holds the name, an empty
 * string, three 64-bit values, a sex byte, the region id and name, the grade, the consortia name,
 * and an avatar section made of a count byte followed by the items. Reading consumes every field
 * in the written order so the position stays aligned, but it keeps only some of them: the first
 * 64-bit value goes to SetWuxingInGame, and the region, grade and consortia values go to their
 * setters.
 */
using System.IO;
using Components.Avatar;
using Common;
using GameBase;

namespace Components.GameRecord
{
    public class BinarySerializerV2 : BinarySerializer
    {
        protected override void DeserializeRoomInfo(ref GameRecord record, BinaryReader reader)
        {
            // The base fields must be read first, because the character block follows them in the
            // stream.
            base.DeserializeRoomInfo(ref record, reader);
            record.Character = DeserializeCharacter(reader);
        }

        protected override void SerializeRoomInfo(GameRecord record, BinaryWriter writer)
        {
            base.SerializeRoomInfo(record, writer);
            SerializeCharacter(record.Character, writer);
        }

        private void SerializeCharacter(TCharacterBase character, BinaryWriter writer)
        {
            writer.Write(character.m_Name);
            writer.Write(string.Empty); // 之前是 NickName 现在已弃用 
            writer.Write(character.m_Chip);
            writer.Write(character.m_Gold);
            writer.Write(character.m_Coins);
            writer.Write((byte)character.AvatarSex);
            // Null strings are written as empty, since BinaryWriter rejects null.
            writer.Write(character.m_Region.regionID ?? string.Empty);
            writer.Write(character.m_Region.regionName ?? string.Empty);
            writer.Write(character.m_Grade.grade);
            writer.Write(character.m_Consortia.Name ?? string.Empty);
            SerializeAvatar(character.m_Avatar, writer);
        }

        private void SerializeAvatar(AvatarItemSet items, BinaryWriter writer)
        {
            // This count matches the six items written below. The reader loops on this byte rather
            // than assuming six.
            const byte avatarCount = 6;
            writer.Write(avatarCount);

            // Categories are written in this fixed order, and each entry is cast to AvatarMeshItem
            // before it is written.
            SerializeAvatarItem((AvatarMeshItem)items[AvatarCategory.Cloth], writer);
            SerializeAvatarItem((AvatarMeshItem)items[AvatarCategory.Eyelashes], writer);
            SerializeAvatarItem((AvatarMeshItem)items[AvatarCategory.Eyes], writer);
            SerializeAvatarItem((AvatarMeshItem)items[AvatarCategory.Hair], writer);
            SerializeAvatarItem((AvatarMeshItem)items[AvatarCategory.Pants], writer);
            SerializeAvatarItem((AvatarMeshItem)items[AvatarCategory.Head], writer);
        }

        private void SerializeAvatarItem(AvatarMeshItem item, BinaryWriter writer)
        {
            writer.Write((byte)item.category);
            writer.Write(item.meshId ?? string.Empty);
            writer.Write(item.matId ?? string.Empty);
            writer.Write((byte)item.character);
        }

        private TCharacterBase DeserializeCharacter(BinaryReader reader)
        {
            var character = new TCharacterBase();
            character.m_Name = reader.ReadString();
            reader.ReadString(); // 之前是 NickName 现在已弃用
            character.SetWuxingInGame(reader.ReadInt64());
            // These two 64-bit reads, and the byte read after them, only move past values that
            // SerializeCharacter wrote.
            reader.ReadInt64();
            reader.ReadInt64();
            reader.ReadByte();
            character.SetRegionInGame(new TRegion()
            {
                regionID = reader.ReadString(),
                regionName = reader.ReadString()
            });
            character.SetGradeInGame(new TGrade()
            {
                grade = reader.ReadInt32()
            });
            character.SetConsortiaInfoInGame(new TConsortiaInfo()
            {
                Name = reader.ReadString()
            });
            // Reads the avatar section, so the reader ends at the end of the character block.
            DeserializeAvatar(reader);
            return character;
        }

        private AvatarItemSet DeserializeAvatar(BinaryReader reader)
        {
            byte avatarCount = reader.ReadByte();
            var avatar = new AvatarItemSet();
            for (int i = 0; i < avatarCount; ++i)
            {
                avatar.SetItem(DeserializeAvatarItem(reader));
            }

            return avatar;
        }

        /// <summary>
        /// The category is read first, and the remaining fields follow in the order
        /// SerializeAvatarItem wrote them.
        /// </summary>
        private AvatarMeshItem DeserializeAvatarItem(BinaryReader reader)
        {
            var category = (AvatarCategory)reader.ReadByte();
            return new AvatarMeshItem
            {
                category = category,
                meshId = reader.ReadString(),
                matId = reader.ReadString(),
                character = (AvatarCharacter)reader.ReadByte()
            };
        }
    }
}
