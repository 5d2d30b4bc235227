// Stand-in for the camera's signal hub: camera motion is a stand-in, so no signals are sent.
namespace SongsOfConquest.LevelEditor.CompositionRoot
{
    public class CameraSignals : ICameraSignalsInternal
    {
    }
}
