/*
 * Saves the editor's current map under Name, which the caller must set before calling Save. Save
 * waits one frame, runs the bandaid tool, makes the map compatible, stamps the application version
 * and sets the atmosphere to the default atmosphere condition of the map the facade returns. It
 * then writes the map through the facade's serialization. The returned Async completes with the
 * resulting error code in every case. AllowHotkeys and AllowChangingTool are false while this tool
 * is active.
 */
using SongsOfConquest.Common.Map;
using UnityEngine;
using Fennelia.Utilities;
using SongsOfConquest.LevelEditor.Analytics.Events;

namespace SongsOfConquest.LevelEditor {
  public class SaveTool : AbstractTool, ISaveTool {
    private ILevelEditorFacade _facade;
    private IAsyncTaskProcessor _taskProcessor;
    private ITime _time;
    private readonly IToolbox _toolbox;
    private readonly IBandaidTool _bandaidTool;
    private readonly IMapCompatibilityManager _mapCompatibilityManager;
    private readonly IMapEditorEventManager _mapEditorEventManager;

    public SaveTool(ILevelEditorFacade facade,
                    IAsyncTaskProcessor taskProcessor,
                    ITime time,
                    IToolbox toolbox,
                    IBandaidTool bandaidTool,
                    IMapCompatibilityManager mapCompatibilityManager,
                    IMapEditorEventManager mapEditorEventManager) {
      _facade = facade;
      _taskProcessor = taskProcessor;
      _time = time;
      _toolbox = toolbox;
      _bandaidTool = bandaidTool;
      _mapCompatibilityManager = mapCompatibilityManager;
      _mapEditorEventManager = mapEditorEventManager;
    }

    public override bool AllowHotkeys => false;
    public override bool AllowChangingTool => false;
    public string Name { get; set; } = null!;

    public string GetFileName() {
      return _facade.Serialization.GetMap().Metadata.PathName;
    }

    public void Cancel() {
      _toolbox.ChangeToPreviousTool();
    }

    public Async<FileErrorCodes> Save() {
      Async<FileErrorCodes> async = new Async<FileErrorCodes>();

      _taskProcessor.WaitForNextFrame()
        .Wait(() => {
          _bandaidTool.Run();

          MapFormat map = _facade.Serialization.GetMap();
          _mapCompatibilityManager.EnsureCompatibility(map, false);
          map.Metadata.ApplicationVersion = Application.version;
          map.Metadata.AtmosphereCondition = _facade.Serialization.GetMap().Metadata.DefaultAtmosphereCondition;

          _facade.Serialization.SaveLevel(Name)
            .Wait(error => {
              if (error == FileErrorCodes.Success) {
                _mapEditorEventManager.MapSaved(map);
                // Only after a successful save does the toolbox return to the previous tool, 0.15
                // s later; after a failure this tool stays active.
                _taskProcessor.Delay(0.15f, _time).Wait(Cancel);
              }

              async.Complete(error);
            });
        });

      return async;
    }
  }
}
