/*
 * Tool lifecycle of Enter, Update and Exit, with flags that gate tool changes and hotkeys.
 */
using Fennelia.Utilities;

namespace SongsOfConquest.LevelEditor
{
	public interface ITool : IState
	{
		bool AllowChangingTool { get; }
		bool AllowHotkeys { get; }
		void Enter();
		void Update();
		void Exit();
	}
}
