using System;
using UnityEngine;

namespace Common
{
    /// <summary>The room's table of taunts, which players send by id: the scene's one instance while it lives.</summary>
    public class TrashTalkManager : MonoBehaviour
    {
        [Serializable]
        public class TrashTalkData
        {
            public string id;
            public string text;
        }

        [SerializeField] TrashTalkData[] trashTalks = new TrashTalkData[0];

        public static TrashTalkManager Instance { get; private set; }

        public static bool HasInstance => Instance != null;

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            if (Instance == this)
                Instance = null;
        }

        /// <summary>The taunt of that id; null when the table has none.</summary>
        public TrashTalkData FindById(string id)
        {
            return Array.Find(trashTalks, t => t.id == id);
        }
    }
}
