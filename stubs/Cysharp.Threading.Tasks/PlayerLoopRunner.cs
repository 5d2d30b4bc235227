// Stand-in for UniTask's player-loop injection: a hidden behaviour whose Update pumps PlayerLoopHelper each engine frame.
namespace Cysharp.Threading.Tasks
{
    using UnityEngine;

    internal sealed class PlayerLoopRunner : MonoBehaviour
    {
        private void Update()
        {
            PlayerLoopHelper.Update();
        }
    }
}
