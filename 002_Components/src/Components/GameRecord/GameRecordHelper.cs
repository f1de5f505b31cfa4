/*
 * Stores game records as files under the app's persistent data folder, in per-user temp, save and
 * share folders, and lists, loads, moves and deletes them. Each file is one serializer-id byte,
 * one hash-length byte, a SHA-1 hash of the body, then the serialized body. SaveRecord writes that
 * layout, and Preload checks it and leaves the stream at the body for the chosen serializer.
 * Listings read only headers, and StoreRecord moves a temp file into the save folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;

namespace Components.GameRecord
{
    public class GameRecordHelper
    {
        /// <summary>
        /// These listings are lazy: each enumeration rescans the folder and reopens every file to
        /// read its header.
        /// </summary>
        public static IEnumerable<GameRecordHeader> GetStoredRecordList(string userName) => EnumRecordList(GetStorePath(userName));
        public static IEnumerable<GameRecordHeader> GetTempRecordList(string userName) => EnumRecordList(GetTempPath(userName));
        public static IEnumerable<GameRecordHeader> GetSharedRecordList(string userName) => EnumRecordList(GetSharePath(userName));

        /// <summary>
        /// Cache from user name to folder-safe name, filled by string2ValidFilename and never
        /// cleared.
        /// </summary>
        static Dictionary<string, string> s_stringValidCache = new Dictionary<string, string>();

        public static GameRecordHeader GetLastTempRecord(string userName)
        {
            var dir = new DirectoryInfo(GetTempPath(userName));
            if (!dir.Exists) return default;

            // Picks the newest file by file creation time, not by header SaveTime, and looks only
            // at .rec files. A missing folder or no matching file gives the default header.
            var file = dir.GetFiles("*.rec", SearchOption.TopDirectoryOnly).OrderByDescending(f => f.CreationTime).FirstOrDefault();
            if (file == null) return default;

            return LoadRecordHeaderFromFile(file.FullName);
        }

        /// <summary>
        /// Keeps the newest limit temp records by SaveTime and deletes the rest. For example, 520
        /// records with limit 500 are sorted newest first, the 20 oldest are deleted and 20 is
        /// returned; 500 or fewer returns 0.
        /// </summary>
        public static int ClearTempRecordByLimit(string userName, int limit = 500)
        {
            var list = EnumRecordList(GetTempPath(userName));

            if (list.Count() > limit)
            {
                // ToList takes one snapshot, so the Skip and Count below work on the same sorted
                // list without rescanning the folder.
                list = list.OrderByDescending((h) => h.SaveTime).ToList();
                var delList = list.Skip(limit);
                foreach (var d in delList) DeleteRecord(d);
                return delList.Count();
            }
            return 0;
        }

        static IEnumerable<GameRecordHeader> EnumRecordList(string dirPath)
        {
            if (!Directory.Exists(dirPath)) return new GameRecordHeader[0];
            var files = Directory.GetFiles(dirPath, "*.rec", SearchOption.TopDirectoryOnly)
                .Select(LoadRecordHeaderFromFile);
            var servRecord = Directory.GetFiles(dirPath, $"*.{rec_suffix_serv}", SearchOption.TopDirectoryOnly)
                   .Select(f =>
                   {
                       var header = LoadRecordHeaderFromFile(f);
                       // .srec files take their ID from the file name, the reverse of how
                       // RecordHeader2FileName names records with an ID.
                       header.ID = Path.GetFileNameWithoutExtension(f);
                       return header;
                   });



            // A header that failed to load has no FilePath and is dropped here.
            return files.Concat(servRecord).Where(h => !string.IsNullOrEmpty(h.FilePath));
        }

        /// <summary>
        /// Always uses BinarySerializerV3 and the user's temp folder, and overwrites a file of the
        /// same name. Returns the path, or null after logging on any error.
        /// </summary>
        public static string SaveRecord(GameRecord record)
        {
            string filePath = Path.Combine(GetTempPath(record.Header.UserName), RecordHeader2FileName(record.Header));

            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                var serializer = new BinarySerializerV3();
                using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite))
                using (var bodyStream = new MemoryStream())
                {
                    // The body goes to memory first because its hash has to be written ahead of it
                    // in the file.
                    serializer.Serialize(record, bodyStream);
                    fs.WriteByte(GetSerializerId(serializer));
                    bodyStream.Position = 0;
                    // Position is reset so the hash covers the whole body. With SHA-1 the prefix
                    // is 1 + 1 + 20 bytes, so the body starts at offset 22.
                    byte[] hash = CalcDigest(bodyStream);
                    fs.WriteByte((byte)hash.Length);
                    fs.Write(hash, 0, hash.Length);
                    bodyStream.WriteTo(fs);
                    fs.Flush();
                }
                return filePath;
            }
            catch (Exception e)
            {
                // The partial file is removed so it is not later listed or loaded.
                if (File.Exists(filePath)) File.Delete(filePath);
                DebugWrapper.LogErrorFormat("#GameRecord#Save Record Error:{0}\n{1}", e.Message, e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Moves the file into the save folder under the header-derived name and updates
        /// info.FilePath through the ref. Returns false when the source is missing or the move
        /// throws, for example when the target already exists; in that case the header is left
        /// unchanged.
        /// </summary>
        public static bool StoreRecord(ref GameRecordHeader info)
        {
            var name = RecordHeader2FileName(info);
            var path = info.FilePath;
            if (File.Exists(path))
            {
                try
                {
                    string dir = GetStorePath(info.UserName);
                    Directory.CreateDirectory(dir);
                    var p = Path.Combine(dir, name);
                    File.Move(path, p);
                    info.FilePath = p;
                    return true;
                }
                catch (Exception ex)
                {
                    DebugWrapper.LogException(ex);
                    return false;
                }
            }
            return false;
        }

        public static void ClearTempRecord(string userName)
        {
            var tempRecordPath = GetTempPath(userName);
            if (Directory.Exists(tempRecordPath))
            {
                Directory.Delete(tempRecordPath, true);
            }
        }

        public static void DeleteRecord(GameRecordHeader info)
        {
            var path = info.FilePath;
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Errors here propagate to the caller, unlike in LoadRecordHeaderFromFile. The passed
        /// header replaces the one read from disk, so its ID and FilePath carry over.
        /// </summary>
        public static GameRecord LoadRecord(GameRecordHeader header)
        {
            using (FileStream stream = new FileStream(header.FilePath, FileMode.Open, FileAccess.Read))
            {
                var serializer = Preload(stream);
                var s = serializer.Deserialize(stream);
                s.Header = header;
                return s;
            }
        }

        /// <summary>
        /// On any error this logs and returns the default header, whose empty FilePath callers test
        /// for.
        /// </summary>
        public static GameRecordHeader LoadRecordHeaderFromFile(string path)
        {
            try
            {
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    var serializer = Preload(stream);
                    var s = serializer.DeserializeHeader(stream);
                    s.FilePath = path;
                    return s;
                }
            }
            catch (Exception e)
            {
                DebugWrapper.LogErrorFormat("#GameRecord#LoadRecordHeader From {1} Error:{0}", e.Message, path);
                return default(GameRecordHeader);
            }
        }

        /// <summary>
        /// Expects the stream at position 0. Hashes everything after the stored hash, then rewinds
        /// to the body start before returning.
        /// </summary>
        private static ISerializer Preload(FileStream fs)
        {
            // At end of file ReadByte gives -1, which casts to 255, an unknown id, so an empty
            // file throws FormatNotSupportException.
            byte serializer_id = (byte)fs.ReadByte();
            var serializer = GetSerializer(serializer_id);
            if (serializer == null) throw new FormatNotSupportException();

            byte length = (byte)fs.ReadByte();
            byte[] data = new byte[length];
            fs.Read(data, 0, length);
            var p = fs.Position;
            byte[] actual_hash = CalcDigest(fs);

            if (actual_hash.Length != length) throw new BadFormatException();
            for (int i = 0; i < length; i++)
                if (data[i] != actual_hash[i]) throw new BadFormatException();

            fs.Position = p;

            return serializer;
        }

        public static string RecordHeader2FileName(GameRecordHeader info)
        {
            if (!string.IsNullOrEmpty(info.ID))
            {
                return $"{info.ID}.{rec_suffix_serv}";
            }
            // Example: user u1, GameSign 7 and RoomType 2 give u1_7_2_ plus the 14-digit save time
            // and .rec. Records with the same user, game and room saved in the same second share a
            // name.
            return $"{string2ValidFilename(info.UserName)}_{info.GameSign}_{info.RoomType}_{info.SaveTime.ToString("yyyyMMddHHmmss")}.rec";
        }

        internal static string GetStorePath(string userName) => Path.Combine(Application.persistentDataPath, $"game record/{string2ValidFilename(userName)}/save");

        private static string GetTempPath(string userName) => Path.Combine(Application.persistentDataPath, $"game record/{string2ValidFilename(userName)}/temp");

        internal static string GetSharePath(string userName) => Path.Combine(Application.persistentDataPath, $"game record/{string2ValidFilename(userName)}/share");

        /// <summary>
        /// Ids 2 and 3 both read with BinarySerializerV3; unknown ids give null.
        /// </summary>
        private static ISerializer GetSerializer(byte id)
        {
            switch (id)
            {
                case 3: return new BinarySerializerV3();
                case 2: return new BinarySerializerV3();
                case 1: return new BinarySerializer();
                default: return null;
            }
        }

        private static byte GetSerializerId(ISerializer serializer)
        {
            // BinarySerializerV3 files are written with id 2, which GetSerializer reads back with
            // V3.
            if (serializer is BinarySerializerV3) return 2;
            if (serializer is BinarySerializerV2) return 2;
            return 1;
        }

        /// <summary>
        /// Hashes from the current position to the end, so callers must position the stream first.
        /// </summary>
        private static byte[] CalcDigest(Stream stream)
        {
            HashAlgorithm algorithm = SHA1.Create();
            return algorithm.ComputeHash(stream);
        }

        /// <summary>
        /// Names containing any invalid file-name character become the string
        /// MD5Standard.GetHashString16 returns; other names stay unchanged. A null name throws in
        /// the dictionary lookup.
        /// </summary>
        private static string string2ValidFilename(string value)
        {
            string result = null;
            if (s_stringValidCache.TryGetValue(value, out result)) return result;

            if (Path.GetInvalidFileNameChars().Any(value.Contains))
            {
                result = GameBase.MD5Standard.GetHashString16(value);
            }
            else
            {
                result = value;
            }
            s_stringValidCache.Add(value, result);
            return result;
        }

        public const string rec_suffix_serv = "srec";
    }
}
