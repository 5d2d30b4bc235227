// Stand-in for UnityEngine's KeyCode: the legacy key codes the code names, with Unity's values.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }
}
