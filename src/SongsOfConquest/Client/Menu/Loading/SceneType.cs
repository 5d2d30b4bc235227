namespace SongsOfConquest.Client.Menu.Loading
{
    /// <summary>
    /// The scenes that can be loaded; the scene's name is the value's name.
    /// </summary>
    public enum SceneType
    {
        MainMenu,
        LevelEditorContextScene,
        MapEditor,
    }
}
