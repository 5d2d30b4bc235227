/*
 * Shows short mouse hints for the active editor tool, in a popup that is open from the start. When
 * the toolbox starts a tool, all pooled hint rows are despawned and new ones are spawned. The
 * camera tool gets one row, any tool implementing IDrawValueTool gets two, and other tools get
 * none. A language change reruns the same handler with the current tool, so the rows are rebuilt
 * in the new language.
 */
using System;
using SongsOfConquest.Client;
using SongsOfConquest.Common.Localization;
using Zenject;

namespace SongsOfConquest.LevelEditor.MiniTutorial
{
  using UnityEngine;

  public class MiniTutorialWindow : MonoBehaviour, Fennelia.UI.Menu.IWindow
  {
    [SerializeField]
    private MiniTutorialEntry _entryPrefab;

    [Inject]
    private IToolbox _toolbox;

    [Inject]
    private ILocalizationHandler _localization;

    private SimpleGameObjectPool<MiniTutorialEntry> _entryPool;

    private void Awake()
    {
      // The prefab stays inactive and serves as the pool's template.
      _entryPrefab.gameObject.SetActive(false);
    }

    [Inject]
    private void Initialize(DiContainer container)
    {
      // The pool is built here because it needs the injected DiContainer. The subscriptions made
      // here are removed again in OnDestroy.
      _entryPool = new SimpleGameObjectPool<MiniTutorialEntry>(_entryPrefab, transform, container);
      _toolbox.OnToolStarted += HandleToolStarted;
      _localization.OnLanguageChanged += HandleLanguageChanged;
    }

    private void OnDestroy()
    {
      _toolbox.OnToolStarted -= HandleToolStarted;
      _localization.OnLanguageChanged -= HandleLanguageChanged;
    }

    private void HandleToolStarted(Tool tool)
    {
      _entryPool.DespawnAll();

      if (tool == Tool.Camera)
      {
        SetAsCameraTool();
      }
      else if (_toolbox.GetTool(tool) is IDrawValueTool)
      {
        SetAsDrawTool();
      }
    }

    private void SetAsDrawTool()
    {
      _entryPool.Spawn().SetText(_localization.GetText("LevelEditor/Help/LeftMouseToDraw"));
      _entryPool.Spawn().SetText(_localization.GetText("LevelEditor/Help/RightMouseToErase"));
    }

    private void SetAsCameraTool()
    {
      _entryPool.Spawn().SetText(_localization.GetText("LevelEditor/Help/LeftMouseToPan"));
    }

    private void HandleLanguageChanged()
    {
      HandleToolStarted(_toolbox.Tool);
    }
    public Action OnClosed { get; set; }
    public bool ShowFromStart => true;
    public Fennelia.UI.Menu.WindowType Type => Fennelia.UI.Menu.WindowType.Popup;
    public bool IsOpen => gameObject.activeSelf;

    public void Open()
    {
      gameObject.SetActive(true);
    }

    public void Close()
    {
      gameObject.SetActive(false);
      OnClosed?.Invoke();
    }
  }
}
