/*
 * Shows a generated preview of a prefab in a button's image, and drops results that arrive after
 * their request was replaced or cleared. GeneratePreview stores a key built from the prefab name
 * and size, hides the image and asks the injected previewer for a texture. The callback shows the
 * texture only if its key still matches. ClearPreview destroys the shown texture and resets the
 * key.
 */
using SongsOfConquest.Client;
using SongsOfConquest.Client.UI;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class ContentPickerWindowButton : SkinnableUIButton
    {
        [SerializeField] private RawImage _previewImage = null;
        [Inject] private IPrefabPreviewer _previewer = null;

        private string _desiredTexture;

        public void GeneratePreview(GameObject prefab, int width, int height)
        {
            if (_previewImage == null)
            {
                return;
            }

            _previewImage.enabled = false;
            // For example, a prefab named "Tree" at 64 by 64 gives the key "Tree_64_64"; a newer
            // request overwrites it, so the older callback fails the match.
            _desiredTexture = $"{prefab.name}_{width}_{height}";
            _previewer?.GeneratePreview(prefab, width, height, _desiredTexture).Wait(
                (texTuple) =>
                {
                    // A stale result is destroyed here so its texture does not stay allocated
                    // without a user.
                    if (string.IsNullOrEmpty(_desiredTexture) || _desiredTexture != texTuple.previewTexture)
                    {
                        Destroy(texTuple.resultTexture);
                        return;
                    }

                    if (_previewImage != null)
                    {
                        _previewImage.enabled = true;
                        _previewImage.texture = texTuple.resultTexture;
                    }
                });
        }

        public void ClearPreview()
        {
            if (_previewImage.texture != null)
            {
                Destroy(_previewImage.texture);
                _previewImage.texture = null;
            }

            _desiredTexture = null;
            _previewImage.enabled = false;
        }
    }
}
