/*
 * Keeps the editor's tools as states of a StateMachine keyed by Tool. Initialize resolves each
 * tool from the Zenject container and registers it. Tick forwards every frame's update to the
 * active tool. Setting Tool goes through ChangeTool, which records the previous tool and fires
 * OnToolStopped and OnToolStarted around the state change. GetTool returns null until Initialize
 * has run.
 */
using System;
using SongsOfConquest.Client.InputManagement;
using Zenject;
using Fennelia.Utilities;

namespace SongsOfConquest.LevelEditor
{
    public class Toolbox : IToolbox, ITickable, IInitializable
    {
        private readonly DiContainer _container;
        private Tool _previousTool;
        private bool _didInitialize = false;
        public Action<Tool> OnToolStarted { get; set; }
        public Action<Tool> OnToolStopped { get; set; }
        
        private StateMachine<Tool, ITool> _stateMachine = new StateMachine<Tool, ITool>("UnknownGraph", false);

        public Toolbox
        (
            DiContainer container,
            IInputManager inputManager
        )
        {
            _container = container;
        }
        
        public void Initialize()
        {
            _stateMachine.RegisterState(Tool.None, new NoTool());
            _stateMachine.RegisterState(Tool.Camera, _container.Resolve<ICameraTool>());
            _stateMachine.RegisterState(Tool.DrawTile, _container.Resolve<IDrawTileTool>());
            _stateMachine.RegisterState(Tool.DrawCustomType, _container.Resolve<IDrawCustomTypeTool>());
            _stateMachine.RegisterState(Tool.DrawHeight, _container.Resolve<IDrawHeightTool>());
            _stateMachine.RegisterState(Tool.DrawDecoration, _container.Resolve<IDrawDecorationTool>());
            _stateMachine.RegisterState(Tool.DrawEffect, _container.Resolve<IDrawEffectTool>());
            _stateMachine.RegisterState(Tool.DrawMapEntity, _container.Resolve<IDrawMapEntityTool>());
            _stateMachine.RegisterState(Tool.DrawTheme, _container.Resolve<IDrawThemeTool>());
            _stateMachine.RegisterState(Tool.DrawRoad, _container.Resolve<IDrawRoadTool>());
            _stateMachine.RegisterState(Tool.DrawBridge, _container.Resolve<IDrawBridgeTool>());
            _stateMachine.RegisterState(Tool.DrawWater, _container.Resolve<IDrawWaterTool>());
            _stateMachine.RegisterState(Tool.DrawStandaloneDecoration, _container.Resolve<IDrawStandaloneDecorationTool>());
            // _didInitialize is still false here, so the AllowChangingTool check is skipped for
            // this first change. _previousTool is then set to Camera, overwriting what ChangeTool
            // stored.
            Tool = Tool.Camera;
            _previousTool = Tool.Camera;
            _didInitialize = true;
        }

        public void Tick()
        {
            _stateMachine.Update();
        }
        
            
        public Tool Tool 
        { 
            get { return _stateMachine.CurrentStateType; }
            set
            {
                ChangeTool(value);
            }
        }
        
        public Tool PreviousTool => _previousTool;


        public ITool GetTool(Tool tool)
        {
            if (!_didInitialize)
            {
                return null;
            }
            return _stateMachine.GetStateObject(tool);
        }
        
        public Tool GetToolType(ITool tool)
        {
            return _stateMachine.GetStateType(tool);
        }

        private void ChangeTool(Tool tool)
        {
            // While the active tool's AllowChangingTool is false, every change is refused,
            // including ChangeToPreviousTool.
            if (_didInitialize && !_stateMachine.CurrentStateObject.AllowChangingTool)
            {
                return;
            }

            // Choosing the tool that is already active does nothing: no event fires and
            // _previousTool is unchanged.
            if (tool == Tool)
            {
                return;
            }
            
            // For example, going from Camera to DrawRoad stores Camera here. ChangeToPreviousTool
            // then returns to Camera and stores DrawRoad, so repeated calls toggle between the two
            // tools.
            _previousTool = _stateMachine.CurrentStateType;
            OnToolStopped.SafeInvoke(_stateMachine.CurrentStateType);
            _stateMachine.ChangeState(tool);
            OnToolStarted.SafeInvoke(tool);
        }

        public void ChangeToPreviousTool()
        {
            ChangeTool(_previousTool);
        }

        public void ClearPreviousTool()
        {
            // After this, ChangeToPreviousTool targets the current tool, so it does nothing until
            // another change is made.
            _previousTool = Tool;
        }
    }
}
