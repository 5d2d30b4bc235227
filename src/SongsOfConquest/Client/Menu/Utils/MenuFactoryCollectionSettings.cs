namespace SongsOfConquest.Client.Menu.Utils
{
    using System;
    using SongsOfConquest.Client.Menu.ListMenu;
    using Zenject;

    /// <summary>
    /// Settings of a menu factory; <see cref="Install"/> binds a factory made from them.
    /// </summary>
    [Serializable]
    public class MenuFactoryCollectionSettings
    {
        /// <summary>
        /// Binds <see cref="IMenuFactoryCollection"/> and <see cref="IConcreteMenuFactoryCollection"/>
        /// to one new factory, under <paramref name="id"/> when one is given.
        /// </summary>
        public void Install(DiContainer container, string id)
        {
            var factory = new MenuFactoryCollection(this);
            var general = container.BindInstance<IMenuFactoryCollection>(factory);
            var concrete = container.BindInstance<IConcreteMenuFactoryCollection>(factory);
            if (id != null)
            {
                general.WithId(id);
                concrete.WithId(id);
            }
        }
    }
}
