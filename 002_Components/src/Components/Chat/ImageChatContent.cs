using UnityEngine;
using UnityEngine.UI;

using Components.UI;

using Cheers;

using GameBase;

namespace Components.Chat
{
    public class ImageChatContent : ChatContentBase
    {
        [SerializeField] UrlImage urlImage;

        /// <summary>
        /// Subscribes once at Awake, so every image load reshapes the view.
        /// </summary>
        void Awake()
        {
            if (urlImage != null)
            {
                urlImage.onImageSet += UrlImage_OnImageSet;
            }
        }
        
        protected override void Refresh()
        {
            base.Refresh();
            if (urlImage == null)
            {
                return;
            }
            var url = GetProp("url");
            urlImage.SetUrl(url);
        }

        

        /// <summary>
        /// Keeps the sprite's aspect ratio at a fixed height. Example: height 100 with a 400x200
        /// sprite gives width 200.
        /// </summary>
        private void UrlImage_OnImageSet(Image image)
        {
            if (image == null || image.sprite == null) 
            {
                return;
            }
            var smd = image.rectTransform.sizeDelta;
            var rect = image.sprite.rect.size;
            smd.x = (smd.y * rect.x) / rect.y;

            image.rectTransform.sizeDelta = smd;
        }
    }
}
