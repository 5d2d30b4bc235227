// Stand-in for Quantum Console's MonoTargetType: which live objects an instance command runs on.
namespace QFSW.QC
{
    public enum MonoTargetType
    {
        /// <summary>The newest live object of the declaring type.</summary>
        Single = 0,
        /// <summary>Every live object of the declaring type.</summary>
        All = 1,
    }
}
