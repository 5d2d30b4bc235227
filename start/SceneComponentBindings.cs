// The start's part of the ZenjectBinding components in the editor's scene file: binds scene components to the scene container by their interfaces.
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace LevelEditorStart
{
    /// <summary>
    /// Binds each listed scene component by all its interfaces, so that the scene container
    /// initializes and disposes it. It runs before the scene's other installers, as Zenject
    /// installs a scene's ZenjectBindings first.
    /// </summary>
    public class SceneComponentBindings : MonoInstaller
    {
        public List<Component> Components = new List<Component>();

        public override void InstallBindings()
        {
            foreach (Component component in Components)
            {
                Container.BindInterfacesTo(component.GetType()).FromInstance(component);
            }
        }
    }
}
