// Replacement for the maker's framework state contract: a state is three callbacks run by a StateMachine.
using System;

namespace Fennelia.Utilities
{
    /// <summary>
    /// A state of a <see cref="StateMachine{TKey,TObj}"/>: entered, updated each frame while current, exited.
    /// </summary>
    public interface IState
    {
        Action OnEnter { get; set; }
        Action OnUpdate { get; set; }
        Action OnExit { get; set; }
    }
}
