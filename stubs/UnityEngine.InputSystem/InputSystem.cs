// Stand-in for Unity's Input System entry point: the per-frame update that publishes the state the host set on the devices.
namespace UnityEngine.InputSystem
{
    /// <summary>
    /// Host API for input. Between frames the host sets device state:
    /// <list type="bullet">
    /// <item><c>Keyboard.current.SetKeyDown(Key k)</c> / <c>SetKeyUp(Key k)</c> / <c>ReleaseAll()</c>,
    /// or <c>Keyboard.current[k].SetPressed(bool)</c>;</item>
    /// <item><c>Mouse.current.SetPosition(Vector2 pixels)</c>, <c>Mouse.current.leftButton.SetPressed(bool)</c>
    /// (and <c>rightButton</c>).</item>
    /// </list>
    /// Then, once at the start of each frame (before the engine's Update), the host calls
    /// <see cref="Update"/>: what was set becomes this frame's state, so <c>isPressed</c>,
    /// <c>wasPressedThisFrame</c>, <c>wasReleasedThisFrame</c> and <c>position</c> read the
    /// same value for the whole frame. A key pressed and released between
    /// two updates reads as pressed and released in the same frame.
    /// </summary>
    public static class InputSystem
    {
        public static void Update()
        {
            Keyboard.current.Advance();
            Mouse.current.Advance();
        }
    }
}
