/*
 * Maps the record service's JSON keys onto fields through CommField attributes and derives the
 * like state, the like count and the decoded video bytes from them.
 */
using LitJson;
using System;
using UnityEngine;
using System.Linq;
using Nornerio.CoreData.Pattern;

namespace Home
{
    public class RecordData
    {
        [Nornerio.CoreData.Pattern.CommField("record/id")]
        public string id;

        [Nornerio.CoreData.Pattern.CommField("record/label-count")]
        public RecordLabelCount LabelCount;

        [Nornerio.CoreData.Pattern.CommField("record/labels")]
        public string[] Labels;

        [Nornerio.CoreData.Pattern.CommField("video/data")]
        public string _videoData;
        /// <summary>
        /// Decodes on every access, so callers that need the bytes more than once should keep the
        /// result; a null _videoData makes FromBase64String throw.
        /// </summary>
        public byte[] data { get => Convert.FromBase64String(_videoData); }

        /// <summary>
        /// True only when the labels returned for the record include the star label.
        /// </summary>
        public bool i_like_it
        {
            get
            {
                if (Labels == null) return false;
                return Labels.Contains("label.type/star");
            }
        }

        /// <summary>
        /// Missing label counts read as zero likes.
        /// </summary>
        public int like_count {
            get {
                if (LabelCount == null) return 0;
                else return LabelCount.Star;
            }
        }

        public override string ToString()
        {
            return $"Record-> ID:{id}, LikeCount:{like_count}, I Like? {i_like_it}";
        }

        /// <summary>
        /// A record counts as valid once the server has returned a non-empty id.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrEmpty(id);
        }
    }

    public class RecordLabelCount
    {
        [Nornerio.CoreData.Pattern.CommField("label.type/upload")]
        public int Upload;

        [Nornerio.CoreData.Pattern.CommField("label.type/share")]
        public int Share;

        [Nornerio.CoreData.Pattern.CommField("label.type/star")]
        public int Star;
    }
}
