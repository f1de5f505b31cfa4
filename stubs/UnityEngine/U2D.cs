// Stand-in for UnityEngine.U2D's sprite atlas: an asset packing sprites, which it gives by name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        readonly List<Sprite> packed;

        public SpriteAtlas() : this(new Sprite[0])
        {
        }

        public SpriteAtlas(params Sprite[] sprites)
        {
            packed = sprites.ToList();
        }

        /// <summary>The packed sprite of that name; null when the atlas has none.</summary>
        public Sprite GetSprite(string name) => packed.FirstOrDefault(s => s.name == name);
    }
}
