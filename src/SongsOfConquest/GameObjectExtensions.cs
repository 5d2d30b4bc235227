using UnityEngine;

namespace SongsOfConquest
{
	/// <summary>
	/// Describes where a game object sits in its scene, for error messages.
	/// </summary>
	public static class GameObjectExtensions
	{
		/// <summary>
		/// The names of the object and its parents from the scene root down, joined by '/'.
		/// </summary>
		public static string GetScenePath(this GameObject gameObject)
		{
			string path = gameObject.name;
			Transform parent = gameObject.transform.parent;

			while (parent != null)
			{
				path = parent.name + "/" + path;
				parent = parent.parent;
			}

			return path;
		}
	}
}
