using UnityEngine;

namespace Mahjong
{
    /// <summary>A mahjong tile's object: its face, by the tile's code.</summary>
    public class Tile : MonoBehaviour
    {
        public int Code { get; set; }
    }
}
