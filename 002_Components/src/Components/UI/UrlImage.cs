using System;
using BestHTTP;
using UnityEngine;
using UnityEngine.UI;

namespace Components.UI
{
    /// <summary>An image whose sprite is loaded from a URL; onImageSet tells when a loaded one is shown.</summary>
    [RequireComponent(typeof(Image))]
    public class UrlImage : MonoBehaviour
    {
        public event Action<Image> onImageSet;

        HTTPRequest m_request;

        /// <summary>Loads the image at url in place of the one shown or loading; a failed load is logged.</summary>
        public void SetUrl(string url)
        {
            m_request?.Abort();
            m_request = null;
            if (string.IsNullOrEmpty(url))
                return;
            HTTPRequest request = null;
            request = new HTTPRequest(new Uri(url), HTTPMethods.Get)
            {
                Callback = (req, resp) =>
                {
                    if (req != m_request || this == null)
                        return;
                    m_request = null;
                    var texture = new Texture2D(2, 2);
                    if (resp == null || resp.StatusCode != 200 || !texture.LoadImage(resp.Data))
                    {
                        DebugWrapper.LogErrorFormat("#UrlImage#no image loaded from {0}", url);
                        return;
                    }
                    var image = GetComponent<Image>();
                    image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                    onImageSet?.Invoke(image);
                }
            };
            m_request = request;
            request.Send();
        }
    }
}
