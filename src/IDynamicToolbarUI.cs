/*
 * Opens or closes a given content block in the dynamic toolbar.
 */
namespace SongsOfConquest.LevelEditor
{
	public interface IDynamicToolbarUI
	{
		void Open(IDynamicToolbarUIContent content);

		void Close(IDynamicToolbarUIContent content);
	}
}
