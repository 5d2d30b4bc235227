/*
 * A filter reports which LevelEditorMapFilter it supports and can draw, update and clear itself.
 */
namespace SongsOfConquest.LevelEditor.MapFilters
{
	public interface IMapFilter
	{
		LevelEditorMapFilter SupportedFilter { get; }
		void Draw();
		void Update();
		void Clear();
	}
}
