/*
 * Adds two sections to the payload after the server messages: a user message list, and the
 * record's Field printed as a Clojure string with pr-str. A null Field is written as an empty
 * string and read back as null; any other text is parsed with Clj.Read. Before each section,
 * reading checks whether the payload has bytes left. A payload that ends after the server messages
 * therefore loads with an empty user list and a null Field.
 */
using System.Collections.Generic;
using System.IO;
using clojure.lang;
using Nornerio.ClojureTool;
using UnityEngine;

namespace Components.GameRecord
{
    public class BinarySerializerV3 : BinarySerializerV2
    {
        private static readonly IFn FPrStr = Clj.Var("clojure.core", "pr-str");

        protected override void OnAfterMessageSerialize(GameRecord record, BinaryWriter binaryWriter)
        {
            base.OnAfterMessageSerialize(record, binaryWriter);
            
            SerializeMessageList(record.UserMessages, binaryWriter);
            
            var prStr = record.Field == null ? "" : ClojureObjectConverter.CastString(FPrStr.invoke(record.Field));
            binaryWriter.Write(prStr);
        }

        protected override void OnAfterMessageDeserialize(GameRecord record, BinaryReader binaryReader)
        {
            base.OnAfterMessageDeserialize(record, binaryReader);
            
            if (binaryReader.BaseStream.Position == binaryReader.BaseStream.Length)
            {
                record.UserMessages = new List<Message>(0);
            }
            else
            {
                record.UserMessages = DeserializeMessageList(binaryReader);    
            }

            if (binaryReader.BaseStream.Position != binaryReader.BaseStream.Length)
            {
                var recordField = binaryReader.ReadString();
                record.Field = string.IsNullOrEmpty(recordField) ? null : Clj.Read(recordField);
            }
        }
    }
}
