/*
 * When entered, re-renders the level through the facade and then switches straight back to the
 * previous tool.
 */
namespace SongsOfConquest.LevelEditor
{
  public class RefreshTool : AbstractTool, IRefreshTool
  {
    private ILevelEditorFacade _facade;
    private readonly IToolbox _toolbox;
    
    public RefreshTool(ILevelEditorFacade facade, IToolbox toolbox)
    {
      _facade = facade;
      _toolbox = toolbox;
    } 
    
    public override bool AllowChangingTool { get { return false; } }
    protected override void HandleEnter()
    {
      _facade.Render.Refresh();
      _toolbox.ChangeToPreviousTool();
    }
  }
}
