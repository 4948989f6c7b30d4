/*
 * Fills a detail panel from a NotificationItem: Show copies the title and text, turns the
 * notification's image file into a texture and sprite, and shows the link button only when there
 * is a link. Start wires that button to OpenLink, which opens the link of whichever notification
 * Show stored last.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Skill.Ads
{
    /// <summary>
    /// Shows one notification (title, text, cached image) and opens its link; showing marks it read.
    /// </summary>
    public class NotificationItemView : MonoBehaviour
    {
        public Text Title;
        public Text Text;
        public Image Image;
        public Button LinkButton;

        NotificationList.Notification _Notification;
        Texture2D _Texture;
        Sprite _Sprite;

        void Start()
        {
            if (LinkButton != null)
            {
                LinkButton.onClick.AddListener(OpenLink);
            }
        }

        public void Show(NotificationItem item)
        {
            _Notification = item.Notification;
            _Notification.Read = true;
            item.UpdateView();

            Title.text = _Notification.Title;
            Text.text = _Notification.Text;

            // Each Show creates a new texture and sprite, so the pair from the previous call is
            // destroyed first and the view never holds more than one of each.
            if (_Sprite != null)
                Destroy(_Sprite);
            if (_Texture != null)
                Destroy(_Texture);
            _Texture = Utility.LoadTexture(Utility.GetNoteImageFile(_Notification.ImageName));
            // The sprite covers the whole texture and its pivot is the centre. If the file cannot
            // be loaded, the texture is null, so the sprite is null too.
            _Sprite = _Texture != null ? Sprite.Create(_Texture, new Rect(0, 0, _Texture.width, _Texture.height), new Vector2(0.5f, 0.5f)) : null;
            if (Image != null)
            {
                Image.sprite = _Sprite;
                // When there is no sprite, the Image is hidden rather than left showing a plain
                // rectangle.
                Image.gameObject.SetActive(_Sprite != null);
            }
            if (LinkButton != null)
            {
                LinkButton.gameObject.SetActive(!string.IsNullOrEmpty(_Notification.Link));
            }
        }

        public void OpenLink()
        {
            if (_Notification != null && !string.IsNullOrEmpty(_Notification.Link))
            {
                Application.OpenURL(_Notification.Link);
            }
        }
    }
}
