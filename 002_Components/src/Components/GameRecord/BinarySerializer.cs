/*
 * Reads and writes a game record as binary: an uncompressed prefix holding the header and room
 * info, then one marker byte, then a payload holding the message list plus whatever the hook
 * methods add. The marker is the numeric value of CompressionMode. A value of 1 means the payload
 * is Deflate-compressed, 0 means it is stored raw, and any other value throws
 * FormatNotSupportException. Deserialize copies the payload into a MemoryStream, so CheckCount and
 * subclasses can test how many bytes remain. Subclasses extend the format by overriding the
 * room-info and after-message hooks, and each read hook must consume exactly what its write hook
 * produced, in the same order.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Collections.Generic;
using Common;
using GameBase;

namespace Components.GameRecord
{
    public class BinarySerializer : ISerializer
    {
        public GameRecordHeader DeserializeHeader(Stream stream)
        {
            // Only the uncompressed header is read. Disposing the BinaryReader also closes the
            // caller's stream, so that stream can't be read again afterwards.
            using (var reader = new BinaryReader(stream, GetEncoding()))
            {
                return DeserializeHeader(reader);
            }
        }

        public GameRecord Deserialize(Stream stream)
        {
            var record = new GameRecord();
            using (var reader = new BinaryReader(stream, GetEncoding()))
            {
                record.Header = DeserializeHeader(reader);
                // This goes through the virtual hook, so subclasses read their extra room data
                // here, before the marker byte.
                DeserializeRoomInfo(ref record, reader);
                
                using (var infoStream = new MemoryStream())
                {
                    // The marker is read straight from the raw stream right after the room info,
                    // which matches the byte Serialize writes directly to the stream.
                    var compressMode = stream.ReadByte();
                    if (compressMode == (int)CompressionMode.Compress)
                    {
                        using (var decompressionStream = new DeflateStream(stream, CompressionMode.Decompress))
                        {
                            StreamCopy(decompressionStream, infoStream);
                        }
                    }
                    else if (compressMode == 0)
                    {
                        StreamCopy(stream, infoStream);
                    }
                    else
                    {
                        throw new FormatNotSupportException();
                    }

                    // Copying left the position at the end, so rewinding lets infoReader parse the
                    // payload from its first byte.
                    infoStream.Seek(0, SeekOrigin.Begin);
                    
                    using (var infoReader = new BinaryReader(infoStream, GetEncoding()))
                    {
                        record.Messages = DeserializeMessageList(infoReader);
                        OnAfterMessageDeserialize(record, infoReader);
                    }
                }
            }
            
            return record;
        }

        public void Serialize(GameRecord file, Stream stream)
        {
            // The writer isn't disposed, so the caller's stream stays open. Only the header and
            // room info pass through this writer uncompressed.
            var writer = new BinaryWriter(stream, GetEncoding());
            SerializeHeader(file.Header, writer);
            SerializeRoomInfo(file, writer);
            writer.Flush();
            
            // Message data is built in memory first, so that it can be written after the marker
            // byte, compressed or raw.
            using (var serializationStream = new MemoryStream())
            {
                var infoWriter = new BinaryWriter(serializationStream, GetEncoding());
                SerializeMessageList(file.Messages, infoWriter);
                OnAfterMessageSerialize(file, infoWriter);
                
                // Because this constant is fixed to Compress, Serialize writes marker 1 followed
                // by a Deflate payload.
                const CompressionMode compressMode = CompressionMode.Compress;
                
                stream.WriteByte((byte)compressMode);
                if (compressMode == CompressionMode.Compress)
                {
                    // leaveOpen is true, so disposing the DeflateStream finishes the compressed
                    // data without closing the caller's stream.
                    using (var compressionStream = new DeflateStream(stream, CompressionMode.Compress, true))
                    {
                        serializationStream.WriteTo(compressionStream);
                    }    
                }
                else
                {
                    serializationStream.WriteTo(stream);
                }
            }
        }

        /// <summary>
        /// Copies in 4096-byte chunks until Read returns 0, which marks the end of the source. For
        /// the Deflate source that is the end of the decompressed data.
        /// </summary>
        void StreamCopy(Stream source, Stream target)
        {
            byte[] buffer = new byte[4096];
            int length;
            while ((length = source.Read(buffer, 0, buffer.Length)) != 0)
            {
                target.Write(buffer, 0, length);
            }
        }

        /// <summary>
        /// These empty hooks run on the payload writer and reader right after the message list.
        /// Overrides write or read their extra data there, inside the compressed part.
        /// </summary>
        protected virtual void OnAfterMessageSerialize(GameRecord record, BinaryWriter binaryWriter)
        {
        }

        protected virtual void OnAfterMessageDeserialize(GameRecord record, BinaryReader binaryReader)
        {
        }

        /// <summary>
        /// The field order here must match DeserializeHeader exactly. BinaryWriter.Write(string)
        /// throws on null, so every string field needs a value. SaveTime is stored as its tick
        /// count and RoomType as one byte.
        /// </summary>
        protected virtual void SerializeHeader(GameRecordHeader header, BinaryWriter writer)
        {
            writer.Write(header.UserName);
            writer.Write(header.AppVersion);
            writer.Write(header.GameVersion);
            writer.Write(header.SaveTime.Ticks);
            writer.Write(header.GameSign);
            writer.Write((byte)header.RoomType);
            writer.Write(header.ServerName);
            writer.Write(header.Multiply);
            writer.Write(header.Score);
            writer.Write(header.LengthSeconds);
        }

        protected virtual GameRecordHeader DeserializeHeader(BinaryReader reader)
        {
            return new GameRecordHeader
            {
                UserName = reader.ReadString(),
                AppVersion = reader.ReadString(),
                GameVersion = reader.ReadString(), 
                SaveTime = new DateTime(reader.ReadInt64()),
                GameSign = reader.ReadString(),
                RoomType = (RoomType)reader.ReadByte(),
                ServerName = reader.ReadString(),
                Multiply = reader.ReadInt64(),
                Score = reader.ReadInt64(),
                LengthSeconds = reader.ReadSingle()
            };
        }

        protected virtual void SerializeRoomInfo(GameRecord record, BinaryWriter writer)
        {
            // SeatIndex is stored as one byte, so only values 0 to 255 come back unchanged.
            writer.Write(record.RoomName);
            writer.Write((byte)record.SeatIndex);
        }

        protected virtual void DeserializeRoomInfo(ref GameRecord record, BinaryReader reader)
        {
            record.RoomName = reader.ReadString();
            record.SeatIndex = reader.ReadByte();
        }

        protected void SerializeMessageList(List<Message> messages, BinaryWriter writer)
        {
            // The count prefix lets DeserializeMessageList size its list and bound its read before
            // reading any message.
            writer.Write(messages.Count);
            for (int i = 0; i < messages.Count; ++i)
            {
                SerializeMessage(messages[i], writer);
            }   
        }

        protected List<Message> DeserializeMessageList(BinaryReader reader)
        {
            var count = reader.ReadInt32();
            // 每条消息至少包含 TimeTicks(8字节) 与数据条数(4字节)
            CheckCount(reader, count, sizeof(long) + sizeof(int));
            var list = new List<Message>(count);
            for (int i = 0; i < count; ++i)
            {
                list.Add(DeserializeMessage(reader));
            }

            return list;
        }

        private void SerializeMessage(Message m, BinaryWriter writer)
        {
            // Each message is written as its tick time, then its item count, then each string with
            // its length prefix.
            writer.Write(m.TimeTicks);
            writer.Write(m.Data.Count);
            for (int i = 0; i < m.Data.Count; ++i)
            {
                writer.Write(m.Data[i]);   
            }
        }

        private Message DeserializeMessage(BinaryReader reader)
        {
            var msg = new Message();
            msg.TimeTicks = reader.ReadInt64();
            var dataCnt = reader.ReadInt32();
            // 每个字符串至少包含1字节的长度前缀
            CheckCount(reader, dataCnt, 1);
            var data = new List<string>(dataCnt);
            
            for (int i = 0; i < dataCnt; ++i)
            {
                data.Add(reader.ReadString());
            }

            msg.Data = data;
            
            return msg;
        }

        /// <summary>
        /// Rejects negative counts. On a seekable stream it also rejects any count whose items
        /// couldn't fit in the bytes left, and it does this before a list is allocated. Example:
        /// with 100 bytes left and a 12-byte minimum, 100 / 12 = 8, so a count of 9 throws
        /// BadFormatException. On a non-seekable stream only the sign is checked.
        /// </summary>
        private static void CheckCount(BinaryReader reader, int count, int minItemSize)
        {
            var baseStream = reader.BaseStream;
            if (count < 0 || (baseStream.CanSeek && count > (baseStream.Length - baseStream.Position) / minItemSize))
            {
                throw new BadFormatException();
            }
        }

        /// <summary>
        /// Header, room info and payload all use UTF-8 for strings.
        /// </summary>
        private Encoding GetEncoding()
        {
            return Encoding.UTF8;
        }
    }
}
