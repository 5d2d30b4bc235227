using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// A name label on the overlay canvas that stays above a point in the world.
	/// </summary>
	public interface INameView
	{
		void Show(string text, Transform anchor, Color color);
		/// <summary>
		/// Moves the label to the screen position of its anchor.
		/// </summary>
		void UpdatePosition(Camera camera);
	}
}
