/*
 * Menu page that shows the manager's current advertisement. Show plays the cached movie if there
 * is one, builds a sprite from the game image, and fills in the title and description; when
 * nothing is available it clears the texts and goes back. Hide destroys the sprite and texture
 * made in Show, and the button handler forwards to AdvertisementManager.OpenPage, which also marks
 * the game viewed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Skill.Ads
{
	//-----------------------------------------------
	public class AdvertisementPage : MenuPage
	{
		//-----------------------------------------------
		public Image Image;
		public Text GameTitle;
		public Text GameDescription;
		//-----------------------------------------------
		Texture2D _Texture;
		Sprite _Sprite;
		//-----------------------------------------------
		public override void Show()
		{
			base.Show();
			if (AdvertisementManager.Instance != null)
			{
				if (AdvertisementManager.Instance.IsAvailable)
				{

					if (AdvertisementManager.Instance.HasMovie)
					{
						AdvertisementManager.Instance.PlayMovie();
					}

					_Texture = AdvertisementManager.Instance.GetGameImage();
					if (_Texture != null)
						_Sprite = Sprite.Create(_Texture, new Rect(0, 0, _Texture.width, _Texture.height), new Vector2(0.5f, 0.5f));

					// If no texture was loaded, _Sprite is still null from the last Hide, so the
					// image is cleared.
					Image.sprite = _Sprite;
					GameTitle.text = AdvertisementManager.Instance.GameTitle;
					GameDescription.text = AdvertisementManager.Instance.GameDescription;
				}
				else
				{
					GameTitle.text = string.Empty;
					GameDescription.text = string.Empty;
					Back();
				}
			}
			else
				Debug.LogError("can not find instance of AdvertisementManager");
		}
		//-----------------------------------------------
		public override void Hide()
		{
			// Frees the sprite and the texture made in Show, as both were created for this page.
			if (_Sprite != null)
				Destroy(_Sprite);
			if (_Texture != null)
				Destroy(_Texture);

			_Sprite = null;
			_Texture = null;

			GameTitle.text = string.Empty;
			GameDescription.text = string.Empty;

			base.Hide();
		}
		//-----------------------------------------------
		public void OpenPage()
		{
			// Assumes the manager instance exists, unlike Show, which checks for it.
			AdvertisementManager.Instance.OpenPage();
		}
		//-----------------------------------------------
	}
}
