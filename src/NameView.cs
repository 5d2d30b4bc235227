using SongsOfConquest.Client.UI;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Name label entry of the name viewer's pool. The label text is shown with an optional text
	/// mesh on the same object.
	/// </summary>
	public class NameView : MonoBehaviour, INameView
	{
		[SerializeField] private UITextMesh _text;

		private Transform _anchor;

		public string Text { get; private set; }
		public Color Color { get; private set; }

		public void Show(string text, Transform anchor, Color color)
		{
			Text = text;
			Color = color;
			_anchor = anchor;

			if (_text != null)
			{
				_text.Text = text;
			}
		}

		public void UpdatePosition(Camera camera)
		{
			if (_anchor == null || camera == null)
			{
				return;
			}

			transform.position = camera.WorldToScreenPoint(_anchor.position);
		}
	}
}
