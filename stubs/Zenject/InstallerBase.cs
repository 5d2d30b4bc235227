// Replacement for Zenject's InstallerBase: a plain installer class that receives the container it installs into.
namespace Zenject
{
    public abstract class InstallerBase
    {
        [Inject]
        protected DiContainer Container { get; set; }

        public abstract void InstallBindings();
    }
}
