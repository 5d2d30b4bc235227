// Stand-in for the maker's framework mesh outline updater: outlines are not drawn, so there is nothing to update.
namespace Fennelia.Selection
{
    public class OutlineUpdater
    {
    }
}
