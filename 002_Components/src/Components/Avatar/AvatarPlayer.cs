using System.Linq;
using GameBase;
using Components.DataCenter;
using Nornerio.CoreData.User;
using UnityEngine;

namespace Components.Avatar
{
    /// <summary>
    /// A player's avatar: dressed in its parts (one child object per category, named by the part), with the
    /// animation it plays now.
    /// </summary>
    public partial class AvatarPlayer : MonoBehaviour
    {
        /// <summary>The parts a category without one is dressed in, for either sex.</summary>
        static readonly AvatarCategory[] Defaults = { AvatarCategory.Head, AvatarCategory.Hair, AvatarCategory.BodyUpper, AvatarCategory.BodyLower };

        public TSex Sex { get; private set; }
        public string PlayingAnim { get; private set; }

        /// <summary>Whether the avatar is dressed.</summary>
        public bool isValid => Sex != TSex.sxUnknown;

        /// <summary>Dresses the avatar; with fillMissing the default parts of the sex fill the categories the set lacks.</summary>
        public void Refresh(TSex sex, AvatarItemSet items, bool fillMissing)
        {
            Sex = sex;
            foreach (Transform child in transform.Cast<Transform>().ToList()) Destroy(child.gameObject);
            foreach (var item in items.Items) Part(item.category, item.ObjectName);
            if (!fillMissing) return;
            foreach (var category in Defaults.Where(c => items.GetItem(c) == null))
                Part(category, "default-" + (sex == TSex.sxMale ? "male" : "female") + "-" + category.ToString().ToLowerInvariant());
        }

        /// <summary>Dresses the avatar as the user's info says: the default parts of the user's sex.</summary>
        public void Refresh(UserPropInfo info) => Refresh(info.GetSex() == TSex.sxUnknown ? TSex.sxFemale : info.GetSex(), new AvatarItemSet(), true);

        public void PlayGeneralVictory(bool loop, bool withVoice) => PlayingAnim = "victory";

        /// <summary>Plays the named animation; null goes back to idle.</summary>
        public void PlayAnim(string animName) => PlayingAnim = animName;

        void Part(AvatarCategory category, string name)
        {
            var go = new GameObject(category + ":" + name);
            go.transform.SetParent(transform, false);
        }
    }
}
