// Replacement for Zenject's MonoKernel: runs a context's IInitializable (at Start), ITickable, ILateTickable and IDisposable (at OnDestroy).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// Added by a context to its GameObject once the context's container is installed. It takes
    /// the context's own (not the parents') IInitializable, ITickable, ILateTickable and
    /// IDisposable bindings in binding order; Initialize runs at Start, Tick each Update, LateTick
    /// each LateUpdate, and Dispose, in reverse binding order, when the GameObject is destroyed.
    /// </summary>
    [DefaultExecutionOrder(-9999)]
    public class MonoKernel : MonoBehaviour
    {
        private List<IInitializable> _initializables = new List<IInitializable>();
        private List<ITickable> _tickables = new List<ITickable>();
        private List<ILateTickable> _lateTickables = new List<ILateTickable>();
        private List<IDisposable> _disposables = new List<IDisposable>();
        private bool _initialized;
        private bool _disposed;

        internal void Setup(DiContainer container)
        {
            _initializables = container.ResolveLocal<IInitializable>(GetType());
            _tickables = container.ResolveLocal<ITickable>(GetType());
            _lateTickables = container.ResolveLocal<ILateTickable>(GetType());
            _disposables = container.ResolveLocal<IDisposable>(GetType());
            _disposables.Reverse();
        }

        private void Start()
        {
            if (_initialized)
            {
                return;
            }
            _initialized = true;
            foreach (IInitializable initializable in _initializables)
            {
                initializable.Initialize();
            }
        }

        private void Update()
        {
            foreach (ITickable tickable in _tickables)
            {
                tickable.Tick();
            }
        }

        private void LateUpdate()
        {
            foreach (ILateTickable lateTickable in _lateTickables)
            {
                lateTickable.LateTick();
            }
        }

        private void OnDestroy()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            foreach (IDisposable disposable in _disposables)
            {
                disposable.Dispose();
            }
        }
    }
}
