// Stand-in for Unity's Input System KeyControl: one keyboard key, a button the host presses (see InputSystem).
namespace UnityEngine.InputSystem.Controls
{
    public class KeyControl : ButtonControl
    {
    }
}
