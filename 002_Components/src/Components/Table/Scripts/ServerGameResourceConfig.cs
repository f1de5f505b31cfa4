/*
 * Asset that maps a game type and rule index pair to a texture, with a default texture for any
 * pair it lacks.
 */
using System;
using System.Linq;
using Common;
using UnityEngine;

namespace Components.Table.Scripts
{
    [CreateAssetMenu(fileName = "ServerGameResourceConfig", menuName = "ServerGameResourceConfig", order = 0)]
    public class ServerGameResourceConfig : ScriptableObject
    {
        [Serializable]
        public class ResourcesModel
        {
            public GameType gameType;
            public int      ruleIndex;
            public Texture  texture;
        }

        [SerializeField] private Texture defaultTexture;
        [SerializeField] private ResourcesModel[] res;

        public Texture GetTexture(GameType serverGameType, int ruleIndex)
        {
            // The first entry matching both keys wins; a null array, no match or a match with no
            // texture all return defaultTexture.
            var tex = res?.FirstOrDefault(r => r.gameType == serverGameType && r.ruleIndex == ruleIndex)?.texture;
            if (tex == null)
            {
                return defaultTexture;
            }

            return tex;
        }
    }
}
