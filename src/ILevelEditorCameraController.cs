using SongsOfConquest.Client;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// The editor camera. It centres on each loaded map once initialized; the camera tool turns
	/// dragging on and off.
	/// </summary>
	public interface ILevelEditorCameraController : ICameraController, IInitializable
	{
		bool EnableDragging { get; set; }
	}
}
