// Stand-in for Unity's Input System Vector2Control: a two-axis value of a device (here the pointer position).
namespace UnityEngine.InputSystem.Controls
{
    public class Vector2Control
    {
        private Vector2 _value;

        public Vector2 ReadValue()
        {
            return _value;
        }

        internal void Set(Vector2 value)
        {
            _value = value;
        }
    }
}
