using UnityEngine;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// A map entity of a running game.
	/// </summary>
	public interface IMapEntity
	{
		Vector2Int Position { get; }

		T GetComponent<T>() where T : class;

		bool TryGetComponent<T>(out T component) where T : class;
	}
}
