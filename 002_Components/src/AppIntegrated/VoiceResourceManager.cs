using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GameBase;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace AppIntegrated
{
    /// <summary>
    /// The players' voice clips. A clip's id is its tags joined by "/" (what is said, the region, the sex, e.g.
    /// "不要/0000/female"), loaded through Addressables; the clips of a region and sex are preloaded once.
    /// </summary>
    public static class VoiceResourceManager
    {
        static readonly Dictionary<string, Task<AudioClip>> loaded = new Dictionary<string, Task<AudioClip>>();
        static readonly HashSet<(string, string)> preloaded = new HashSet<(string, string)>();
        static readonly System.Random random = new System.Random();

        public static string ToSexTag(TSex sex) => sex == TSex.sxMale ? "male" : "female";

        /// <summary>
        /// The ids of the clips of the tags; none when a tag is missing (no voice for it). In the editor the
        /// untagged clip of what is said is used as well.
        /// </summary>
        public static string[] GetAudioIds(string[] tags, bool inEditor)
        {
            if (tags.Any(string.IsNullOrEmpty)) return Array.Empty<string>();
            var id = string.Join("/", tags);
            return inEditor ? new[] { id, tags[0] } : new[] { id };
        }

        /// <summary>One of the ids at random; null for none.</summary>
        public static string ChooseRandom(string[] ids) => ids == null || ids.Length == 0 ? null : ids[random.Next(ids.Length)];

        /// <summary>The clip of the id, loaded once; null for no id.</summary>
        public static Task<AudioClip> LoadAudioClipById(string id)
        {
            if (id == null) return Task.FromResult<AudioClip>(null);
            if (!loaded.TryGetValue(id, out var clip)) loaded[id] = clip = Addressables.LoadAssetAsync<AudioClip>(id).Task;
            return clip;
        }

        /// <summary>Loads the region's clips of the sex ahead of the plays that say them.</summary>
        public static void PreloadVoiceResource(string sexTag, string regionId)
        {
            if (!preloaded.Add((sexTag, regionId))) return;
            foreach (var said in new[] { "不要", "三张", "顺子", "同花", "三带二", "连对", "三连对", "钢板", "四条", "同花顺", "炸弹", "王炸", "天王炸" })
                LoadAudioClipById(string.Join("/", said, regionId, sexTag));
        }
    }
}
