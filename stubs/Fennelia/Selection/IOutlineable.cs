// Replacement for the maker's framework outline contract: an object that announces when its outline is set or cleared.
using System;
using UnityEngine;

namespace Fennelia.Selection
{
    public interface IOutlineable
    {
        Action<Color> OnSetOutline { get; set; }
        Action OnClearedOutline { get; set; }
    }
}
