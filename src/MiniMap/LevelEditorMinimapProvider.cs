/*
 * Supplies the editor minimap by passing cartography rebuild and update events on as OnMapChanged.
 * Each time RealtimeBaseTexture is read, the render facade generates a new texture.
 */
using System;
using Fennelia.Cartography;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor.MiniMap
{
  public class LevelEditorMinimapProvider : Minimap.IMinimapProvider, IInitializable, IDisposable
  {
    private ICartographyFacade _cartography;
    private ILevelEditorFacade _facade;

    public LevelEditorMinimapProvider(ICartographyFacade cartography, ILevelEditorFacade facade)
    {
      _cartography = cartography;
      _facade = facade;
    }

    public void Initialize()
    {
      _cartography.OnRebuilt += UpdateMinimap;
      _cartography.OnUpdated += UpdateMinimap;
    }

    public void Dispose()
    {
      _cartography.OnRebuilt -= UpdateMinimap;
      _cartography.OnUpdated -= UpdateMinimap;
    }

    public Action OnMapChanged { get; set; }
    /// <summary>
    /// Each read generates a new texture. BaseTexture is null because only the realtime texture is
    /// provided.
    /// </summary>
    public Texture2D RealtimeBaseTexture => _facade.Render.GenerateMinimap();
    public Texture2D BaseTexture => null;

    private void UpdateMinimap()
    {
      OnMapChanged?.Invoke();
    }
  }
}
