namespace SongsOfConquest.LevelEditor
{
    using System;
    using System.Linq;
    using SongsOfConquest.Common.Bacterias;

    public partial class SpawnPointBacteriaDefDrawer
    {
        /// <summary>
        /// Fills the shared list once: every bacteria type but None, with its translation in the
        /// language of that moment, in the enum's order.
        /// </summary>
        private void SetUpStaticData()
        {
            if (_allowedBacteriaTypes != null)
            {
                return;
            }

            _allowedBacteriaTypes = Enum.GetValues(typeof(BacteriaTypes))
                .Cast<BacteriaTypes>()
                .Where(type => type != BacteriaTypes.None)
                .Select(type => new CachedAllowedBacteria
                {
                    Type = type,
                    Translation = _enumLocalizer.GetTranslation(typeof(BacteriaTypes), type.ToString()),
                })
                .ToList();
        }
    }
}
