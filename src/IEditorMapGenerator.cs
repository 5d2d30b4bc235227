/*
 * Defines a generator of one LevelEditorMapGeneratorType that builds a MapFormat of a given size
 * from settings. It can do this either asynchronously, returning a response wrapper, or
 * synchronously.
 */
using Fennelia.Utilities;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
	public interface IEditorMapGenerator
	{
		LevelEditorMapGeneratorType Type { get; }
		Async<AsyncResponse<MapFormat>> Generate(Vector2Int size, ILevelEditorMapGeneratorSettings settings);
		MapFormat GenerateSync(Vector2Int size, ILevelEditorMapGeneratorSettings settings);
	}
}
