/*
 * Defines toolbar content that receives a drawer when drawing begins and a call when drawing
 * stops.
 */
namespace SongsOfConquest.LevelEditor
{
	public interface IDynamicToolbarUIContent
	{
		void OnBeginDrawing(IDynamicToolbarUIDrawer drawer);

		void OnStoppedDrawing();
	}
}
