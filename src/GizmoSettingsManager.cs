/*
 * Stores per-type gizmo visibility in player prefs as 1 or 0, under a key made from a fixed prefix
 * and the enum name, and falls back to a configured default. Writes notify OnSettingChanged
 * listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fennelia.Utilities;

namespace SongsOfConquest.LevelEditor
{
    public class GizmoSettingsManager : IGizmoSettingsManager
    {
        private const string _playerPrefsPrefix = "LevelEditor_VisibleGizmo_";
        private readonly Settings _settings;
        private readonly IPlayerPrefs _playerPrefs;

        public Action OnSettingChanged { get; set; }

        public GizmoSettingsManager(Settings settings, IPlayerPrefs playerPrefs)
        {
            _settings = settings;
            _playerPrefs = playerPrefs;
        }

        public bool IsVisible(GizmoDrawType type)
        {
            // Any stored value other than 1 reads as hidden.
            return _playerPrefs.GetInt(GetKey(type), GetDefault(type) ? 1 : 0) == 1;
        }

        public void SetVisible(GizmoDrawType type, bool visible)
        {
            _playerPrefs.SetInt(GetKey(type), visible ? 1 : 0);
            OnSettingChanged.SafeInvoke();
        }

        private string GetKey(GizmoDrawType type)
        {
            return _playerPrefsPrefix + type.ToString();
        }
        
        private bool GetDefault(GizmoDrawType type)
        {
            GizmoDefaultVisibility setting = _settings.DefaultVisibilities.FirstOrDefault(x => x.Type == type);
            // A type with no entry in DefaultVisibilities is visible by default; if a type has
            // several entries, the first one wins.
            return setting == null || setting.DefaultVisibility;
        }

        [Serializable]
        public class Settings
        {
            public List<GizmoDefaultVisibility> DefaultVisibilities = new();
        }

        [Serializable]
        public class GizmoDefaultVisibility
        {
            public GizmoDrawType Type;
            public bool DefaultVisibility;
        }
    }
}
