/*
 * An ITool whose Enter, Update and Exit do nothing and which permits tool changes and hotkeys.
 * Toolbox registers it as the state for Tool.None.
 */
using System;
using Fennelia.Utilities;

namespace SongsOfConquest.LevelEditor
{
    internal class NoTool : ITool
    {
        public Action OnEnter { get; set; }
        public Action OnUpdate { get; set; }
        public Action OnExit { get; set; }

        public bool AllowChangingTool => true;
        public bool AllowHotkeys => true;
        public void Enter()
        {
           
        }

        public void Update()
        {
           
        }

        public void Exit()
        {

        }
    }
}
