// Stand-in for UnityEngine's ParticleSystem: holds its main module's start colour; emits nothing.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        private MinMaxGradient _startColor;

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public struct MainModule
        {
            private readonly ParticleSystem _owner;

            internal MainModule(ParticleSystem owner)
            {
                _owner = owner;
            }

            public MinMaxGradient startColor
            {
                get { return _owner._startColor; }
                set { _owner._startColor = value; }
            }
        }

        public struct MinMaxGradient
        {
            /// <summary>
            /// Both colours are dropped in this stub, so every MinMaxGradient is the same, unlike
            /// Unity, which keeps them.
            /// </summary>
            public MinMaxGradient(Color min, Color max)
            {
            }
        }
    }
}
