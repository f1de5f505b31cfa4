// Stand-in for UnityEngine.ImageConversion: loading PNG or JPEG bytes into a texture gives it the image's size;
// the pixels are not kept, as nothing is drawn.
namespace UnityEngine
{
    public static class ImageConversion
    {
        /// <summary>Sizes the texture to the PNG or JPEG image; false, the texture unchanged, for other data.</summary>
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            if (data == null) return false;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                tex.width = BigEndian(data, 16, 4);
                tex.height = BigEndian(data, 20, 4);
                return true;
            }
            if (data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8) return false;
            // A JPEG's size is in its first start-of-frame segment (markers C0-CF but C4, C8 and CC).
            for (var i = 2; i + 9 < data.Length && data[i] == 0xFF;)
            {
                var marker = data[i + 1];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    tex.height = BigEndian(data, i + 5, 2);
                    tex.width = BigEndian(data, i + 7, 2);
                    return true;
                }
                i += 2 + BigEndian(data, i + 2, 2);
            }
            return false;
        }

        static int BigEndian(byte[] data, int at, int count)
        {
            var v = 0;
            for (var i = 0; i < count; i++) v = (v << 8) | data[at + i];
            return v;
        }
    }
}
