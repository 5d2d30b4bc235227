/*
 * Shows a preview on a map editor tool button and switches the button between its sub-tool look
 * and its category look. The preview is either a texture that the injected previewer renders from
 * a prefab, or a sprite. A rendered texture is kept only if its key still matches the latest
 * request. Tooltips and details go to the button itself and to both of its looks.
 */
using SongsOfConquest.Client;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Details;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
	public class MapEditorSubToolButton : UIButton
	{
		[SerializeField] private RawImage _previewImage = null;
		[SerializeField] private Image _previewSprite = null;
		[SerializeField] private Image _categoryIconImage = null;
		[SerializeField] private UITransform _subToolButton = null;
		[SerializeField] private UITransform _categoryButton = null;

		[Inject] private IPrefabPreviewer _previewer = null;

		/// <summary>
		/// Key of the preview currently wanted, or null after ClearPreview; a rendered texture is
		/// shown only if its returned key equals this value.
		/// </summary>
		private string _desiredTexture = null;

		public void GeneratePreview(GameObject prefab, int width, int height)
		{
			if (_previewImage == null) {
				return;
			}
			
			_previewImage.enabled = false;
			_previewSprite.enabled = false;
			
			// Example: a prefab named "Tree" at 64 by 64 gives "Tree_64_64"; a later request for
			// another prefab or size replaces the key, so the earlier result no longer matches
			// when it arrives.
			_desiredTexture = $"{prefab.name}_{width}_{height}";
			_previewer?.GeneratePreview(prefab, width, height, _desiredTexture)
				.Wait(texTuple =>
				{
					// Results for a cleared key or an outdated request are destroyed instead of
					// shown.
					if (string.IsNullOrEmpty(_desiredTexture) || _desiredTexture != texTuple.Item2)
					{
						Object.Destroy(texTuple.Item1);
						return;
					}
					
					if (_previewImage != null)
					{
						_previewImage.enabled = true;
						if (texTuple.Item1 != null)
						{
							// Point filtering keeps the preview's pixels hard-edged when the image
							// is scaled.
							texTuple.Item1.filterMode = FilterMode.Point;
						}
						_previewImage.texture = texTuple.Item1;
					}
				});
		}

		public void SetSprite(Sprite sprite)
		{
			_previewImage.enabled = false;
			_previewSprite.sprite = sprite;
			// The sprite images are hidden when the sprite is null, and the rendered preview is
			// hidden in either case.
			_previewSprite.enabled = sprite != null;
			_categoryIconImage.sprite = sprite;
			_categoryIconImage.enabled = sprite != null;
		}

		public void SetAsCategoryButton()
		{
			_subToolButton.Active = false;
			_categoryButton.Active = true;
		}
		
		public void SetAsSubtoolButton()
		{
			_subToolButton.Active = true;
			_categoryButton.Active = false;
		}

		public void SetupTooltip(string localisedText)
		{
			var details = new PlainTextDetails() { Text = localisedText };
			SetupDetails(details);
		}

		public void SetupDetails(IDetails details)
		{
			this.SetDetails(details);
			_subToolButton.SetDetails(details);
			_categoryButton.SetDetails(details);
		}

		public void ClearPreview()
		{
			// Nulling the key also makes any preview still being generated get destroyed when it
			// arrives.
			_previewImage.texture = null;
			_desiredTexture = null;
			_previewImage.enabled = false;
		}
	}
}
