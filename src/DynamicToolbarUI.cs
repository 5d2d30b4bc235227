/*
 * Shows one content object at a time in a toolbar panel. Open clears any previous content, lets
 * the new content draw through the drawer, and shows the panel. One frame later it rebuilds the
 * layout and reveals the content parent. Close acts only for the content currently shown, and
 * hides the panel after clearing.
 */
namespace SongsOfConquest.LevelEditor
{

using Fennelia.Utilities;
using SongsOfConquest.Client.UI;
using System;

public class DynamicToolbarUI : IDynamicToolbarUI
{
    [Serializable]
    public class Settings
    {
        public UITransform Parent;
        public UITransform ContentParent;
    }

    private Settings _settings;
    private IDynamicToolbarUIDrawer _drawer;
    private IAsyncTaskProcessor _asyncTaskProcessor;

    /// <summary>
    /// The content now shown, or null after a Clear.
    /// </summary>
    private IDynamicToolbarUIContent _currentContent;

    public DynamicToolbarUI(
        Settings settings,
        IDynamicToolbarUIDrawer drawer,
        IAsyncTaskProcessor asyncTaskProcessor)
    {
        _settings = settings;
        _drawer = drawer;
        _asyncTaskProcessor = asyncTaskProcessor;
        // The panel stays hidden until Open is called.
        _settings.Parent.Active = false;
    }

    public void Open(IDynamicToolbarUIContent content)
    {
        DrawContent(content);
        _settings.Parent.Active = true;
    }

    public void Close(IDynamicToolbarUIContent content)
    {
        // A close from content that is not current is ignored, so it can't hide another content's
        // panel.
        if(_currentContent != content) return;
        Clear();
        
        _settings.Parent.Active = false;
    }

    private void Clear()
    {
        // Lets the outgoing content react before its UI children are destroyed.
        if(_currentContent != null) _currentContent.OnStoppedDrawing();
        _currentContent = null;
        _settings.ContentParent.Active = false;
        _settings.ContentParent.DestroyAllChildren();
    }

    private void DrawContent(IDynamicToolbarUIContent content)
    {
        // Clearing first makes sure the previous content gets OnStoppedDrawing before the new one
        // is assigned.
        Clear();
        
        _currentContent = content;
        content.OnBeginDrawing(_drawer);
    
        // The layout is rebuilt one frame after OnBeginDrawing has run, and the content parent
        // stays hidden until then.
        _asyncTaskProcessor.WaitForNextFrame().Wait(
            () =>
            {
                _settings.ContentParent.RebuildLayout();
                _settings.ContentParent.Active = true;
            }
            );
    }
}

}
