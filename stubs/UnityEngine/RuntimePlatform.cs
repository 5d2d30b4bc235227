// Stand-in for UnityEngine's RuntimePlatform: the platforms the code compares against.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        WindowsPlayer = 2,
        LinuxPlayer = 13
    }
}
