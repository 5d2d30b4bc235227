// Replacement for Zenject's Installer<TDerived>: a plain installer run with the static Install(container).
namespace Zenject
{
    public abstract class Installer<TDerived> : InstallerBase where TDerived : Installer<TDerived>
    {
        /// <summary>Builds the installer through <paramref name="container"/> (so it can take constructor arguments) and runs it.</summary>
        public static void Install(DiContainer container)
        {
            container.Instantiate<TDerived>().InstallBindings();
        }
    }
}
