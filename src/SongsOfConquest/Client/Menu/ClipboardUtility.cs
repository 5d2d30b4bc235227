namespace SongsOfConquest.Client.Menu
{
    using System;
    using Fennelia.Utilities;
    using SongsOfConquest.Common.Map;
    using UnityEngine;

    /// <summary>
    /// Keeps a copy of the copied entity and puts its JSON on the system clipboard.
    /// </summary>
    public class ClipboardUtility : IClipboardUtility
    {
        private readonly IJsonSerializer _jsonSerializer;

        public ClipboardUtility(IJsonSerializer jsonSerializer)
        {
            _jsonSerializer = jsonSerializer;
        }

        public Action OnClipboardChanged { get; set; }

        public MapEntityFormat CopiedMapEntity { get; private set; }

        public string ClipboardEntityString { get; private set; }

        public void CopyEntity(MapEntityFormat entity)
        {
            ClipboardEntityString = _jsonSerializer.ToJson(entity);
            // A separate copy, so later edits of the entity don't change what was copied.
            CopiedMapEntity = _jsonSerializer.FromJson<MapEntityFormat>(ClipboardEntityString);
            GUIUtility.systemCopyBuffer = ClipboardEntityString;
            OnClipboardChanged?.Invoke();
        }
    }
}
