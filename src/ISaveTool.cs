/*
 * A named tool whose asynchronous save reports a file error code.
 */
using Fennelia.Utilities;

namespace SongsOfConquest.LevelEditor
{
	public interface ISaveTool : ITool, IState
	{
		string Name { get; set; }
		string GetFileName();
		Async<FileErrorCodes> Save();
		void Cancel();
	}
}
