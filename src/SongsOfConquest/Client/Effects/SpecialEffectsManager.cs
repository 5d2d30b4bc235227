// Stand-in for the game's special effects manager: holds the context's effects manifest and plays nothing.
using SongsOfConquest.Common.Entities;

namespace SongsOfConquest.Client.Effects
{
    public class SpecialEffectsManager
    {
        private readonly ISpecialEffectsManifest _manifest;

        public SpecialEffectsManager(ISpecialEffectsManifest manifest)
        {
            _manifest = manifest;
        }
    }
}
