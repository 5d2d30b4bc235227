/*
 * Base class for editor tools. Its public Enter, Update and Exit methods each forward to a
 * protected virtual hook, which is empty by default and meant to be overridden. The OnEnter,
 * OnUpdate and OnExit properties hand out those same hooks as delegates.
 */
using System;
using Fennelia.Utilities;

namespace SongsOfConquest.LevelEditor
{
	public abstract class AbstractTool : ITool
	{
		/// <summary>
		/// These setters throw, so callers can read the hook delegates but can never replace them.
		/// </summary>
		public Action OnEnter { get { return HandleEnter; } set { throw new InvalidOperationException(); } }
		public Action OnUpdate { get { return HandleUpdate; } set { throw new InvalidOperationException(); } }
		public Action OnExit { get { return HandleExit; } set { throw new InvalidOperationException(); } }

		public virtual bool AllowChangingTool => true;
		public virtual bool AllowHotkeys => true;

		public void Enter()
		{
			HandleEnter();
		}
		protected virtual void HandleEnter() { }

		public void Update()
		{
			HandleUpdate();
		}
		protected virtual void HandleUpdate() { }

		public void Exit()
		{
			HandleExit();
		}
		protected virtual void HandleExit() { }
	}

}
