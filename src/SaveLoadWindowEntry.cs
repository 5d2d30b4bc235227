/*
 * One row in the save/load list. It shows the map's name or file name with its last write time and
 * reports clicks with its map data through OnClicked. The button is subscribed in OnEnable and
 * unsubscribed in OnDisable, so pooled or hidden rows stop reacting.
 */
using System;
using System.IO;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor {
  public class SaveLoadWindowEntry : MonoBehaviour {
    public Action<LoadTool.MapData> OnClicked;

    [Inject] private ILocalizationHandler _localization;
    [SerializeField] private UIButton _button;
    [SerializeField] private UITextMesh _dateText;

    private LoadTool.MapData _mapData;
    private string _localizedMapName;
    private string _fileName;

    public string LocalizedMapName => _localizedMapName;
    public string FileName => _fileName;

    private void OnEnable() {
      _button.OnClicked += HandleEntryClicked;
    }

    private void OnDisable() {
      _button.OnClicked -= HandleEntryClicked;
    }

    private void HandleEntryClicked() {
      OnClicked.SafeInvoke(_mapData);
    }

    public void Initialize(LoadTool.MapData mapData) {
      _mapData = mapData;
      _localizedMapName = _localization.GetText(mapData.Map.Metadata.Name);
      _fileName = Path.GetFileNameWithoutExtension(mapData.Map.Metadata.PathName);
      _button.Text = _mapData.IsInternal ? "LevelEditor/Tool/Load/Internal".Localize(_localization, _localizedMapName) : _fileName;

      // A LastWriteTime of DateTime.MinValue leaves the date empty.
      _dateText.Text = _mapData.LastWriteTime != DateTime.MinValue
        ? _mapData.LastWriteTime.ToString("f", _localization.CurrentLanguage.DateFormat)
        : string.Empty;

      // When the localized name differs from the file name, the file name is appended after the
      // date, as in " - 'rift_valley'".
      if (_localizedMapName != _fileName) {
        _dateText.Text += " - '" + _fileName + "'";
      }
    }
  }
}
