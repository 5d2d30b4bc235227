namespace SongsOfConquest.Client.Menu.ListMenu
{
    using SongsOfConquest.Client.Menu.Utils;

    /// <summary>
    /// A menu factory made from one set of <see cref="MenuFactoryCollectionSettings"/>.
    /// </summary>
    public interface IConcreteMenuFactoryCollection : IMenuFactoryCollection
    {
    }
}
