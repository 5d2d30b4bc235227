/*
 * Drives the header bar for drawing tools: draw, erase and pick mode buttons, a variation toggle,
 * and sliders for brush size and terrain height. After injection it wires the buttons and sliders,
 * then applies the current tool so the controls match it. Each time the toolbox starts a tool, the
 * bar hides itself unless that tool is an IDrawValueTool, shows the height slider only for
 * DrawHeight, and copies the tool's values back into the controls. Slider changes, from dragging
 * or from the up and down input actions registered while enabled, are written to the tool and the
 * slider label is re-localised.
 */
using System.Globalization;
using SongsOfConquest.Client;
using SongsOfConquest.Client.InputManagement;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Localization;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class MapEditorToolHeaderController : MonoBehaviour
    {
        [SerializeField] private UIButton drawButton;
        [SerializeField] private UIButton eraseButton;
        [SerializeField] private UIButton pickButton;

        [SerializeField] private UIButton variationToggleButton;
        [SerializeField] private Image   variationToggleCross;

        [SerializeField] private UISlider brushSizeSlider;
        [SerializeField] private UISlider terrainHeightSlider;

        [Inject] private IToolbox _toolbox = null;
        [Inject] private ILocalizationHandler _localization = null;
        [Inject] private IInputManager _inputManager = null;
        
        /// <summary>
        /// Zenject calls this after injection, so the toolbox, localisation and input manager are
        /// already set.
        /// </summary>
        [Inject]
        private void Initialize()
        {
            _toolbox.OnToolStarted += HandleToolStarted;

            drawButton.SetDetails(new PlainTextDetails() { TextKey = "LevelEditor/Tool/Mode/Draw" });
            drawButton.OnClicked += () => ChangeDrawMode(DrawMode.Draw);

            eraseButton.SetDetails(new PlainTextDetails() { TextKey = "LevelEditor/Tool/Mode/Erase" });
            eraseButton.OnClicked += () => ChangeDrawMode(DrawMode.Erase);

            pickButton.SetDetails(new PlainTextDetails() { TextKey = "LevelEditor/Tool/Mode/Pick" });
            pickButton.OnClicked += () => ChangeDrawMode(DrawMode.Pick);
            
            variationToggleButton.SetDetails(new PlainTextDetails() { TextKey = "LevelEditor/Tool/Mode/VariationToggle" });
            variationToggleButton.OnClicked += ToggleVariation;
            RefreshVariationToggle();
            
            // Brush size is bounded to 1 through 8 through both the limit and the value-range
            // properties.
            brushSizeSlider.SliderMinLimit = 1;
            brushSizeSlider.SliderMaxLimit = 8;
            brushSizeSlider.SliderMinValue = 1;
            brushSizeSlider.SliderMaxValue = 8;
            brushSizeSlider.OnSliderValueChanged += HandleBrushSizeSliderChanged;
            UpdateBrushSizeText();
            
            
            // Terrain height uses a value range of 0 through 8; unlike brush size, no limits are
            // set here.
            terrainHeightSlider.SliderMinValue = 0;
            terrainHeightSlider.SliderMaxValue = 8;
            terrainHeightSlider.OnSliderValueChanged += HandleTerrainHeightChanged;
            UpdateTerrainHeightText();

            // Applies the tool already selected so visibility and slider values match it without
            // waiting for the event.
            HandleToolStarted(_toolbox.Tool);
        }

        private void OnEnable()
        {
            // These callbacks are added each time the bar is enabled and paired with the
            // Unregister(this) call in OnDisable.
            _inputManager.AddInputCallback(InputActions.MapEditor.BrushSizeUp, () => HandleBrushSizeButton(1));
            _inputManager.AddInputCallback(InputActions.MapEditor.BrushSizeDown, () => HandleBrushSizeButton(-1));
            _inputManager.AddInputCallback(InputActions.MapEditor.TerrainHeightUp, () => HandleTerrainHeightButton(1));
            _inputManager.AddInputCallback(InputActions.MapEditor.TerrainHeightDown, () => HandleTerrainHeightButton(-1));
        }

        private void OnDisable()
        {
            _inputManager.Unregister(this);
        }
        
        private void HandleBrushSizeButton(int value)
        {
            // Moves the slider by one step, then calls the change handler directly so the tool and
            // label follow; example: brush size 3 with BrushSizeUp becomes 4 and sets tool.Size to
            // 4.
            brushSizeSlider.SliderValue += value;
            HandleBrushSizeSliderChanged(brushSizeSlider);
        }

        private void HandleTerrainHeightButton(int value)
        {
            terrainHeightSlider.SliderValue += value;
            HandleTerrainHeightChanged(terrainHeightSlider);
        }

        private void OnDestroy()
        {
            // Assigning null drops every handler on these buttons and sliders, not only the ones
            // added in Initialize.
            drawButton.OnClicked = null;
            eraseButton.OnClicked = null;
            pickButton.OnClicked = null;
            
            variationToggleButton.OnClicked = null;
            brushSizeSlider.OnSliderValueChanged = null;
            terrainHeightSlider.OnSliderValueChanged = null;

            // The toolbox event is unsubscribed so it no longer calls into this destroyed
            // component.
            _toolbox.OnToolStarted -= HandleToolStarted;
        }

        private void HandleToolStarted(Tool tool)
        {
            // Tools without draw values hide the whole bar; the refresh calls below still run.
            gameObject.SetActive(_toolbox.GetTool(tool) is IDrawValueTool);
            terrainHeightSlider.Active = tool == Tool.DrawHeight;
            RefreshBrushSizeValue();
            RefreshTerrainHeightValue();
            RefreshVariationToggle();
        }

        private void ChangeDrawMode(DrawMode mode)
        {
            // Mode buttons do nothing when the active tool has no draw values.
            if (!(_toolbox.GetTool(_toolbox.Tool) is IDrawValueTool tool))
            {
                return;
            }
            
            tool.Mode = mode;
        }

        private void ToggleVariation()
        {
            if (_toolbox.GetTool(_toolbox.Tool) is IDrawValueTool tool)
            {
                tool.FurtherVariations = !tool.FurtherVariations;
            }
            
            RefreshVariationToggle();
        }

        private void RefreshVariationToggle()
        {
            if (_toolbox.GetTool(_toolbox.Tool) is IDrawValueTool tool)
            {
                // The cross shows when further variations are off, so a visible cross means the
                // option is disabled.
                variationToggleCross.enabled = !tool.FurtherVariations;
                variationToggleButton.gameObject.SetActive(true);
            }
            else
            {
                variationToggleButton.gameObject.SetActive(false);
            }
        }
        
        private void HandleBrushSizeSliderChanged(IUISlider slider)
        {
            if (_toolbox.GetTool(_toolbox.Tool) is IDrawValueTool tool)
            {
                // The slider value is truncated to int, so 3.0 becomes size 3.
                tool.Size = (int)slider.SliderValue;
            }

            UpdateBrushSizeText();
        }
        
        private void HandleTerrainHeightChanged(IUISlider slider)
        {
            // Height always goes to the DrawHeight tool, whichever tool is active.
            if (_toolbox.GetTool(Tool.DrawHeight) is IDrawHeightTool tool)
            {
                tool.Value = (int)slider.SliderValue;
            }

            UpdateTerrainHeightText();
        }

        private void RefreshBrushSizeValue()
        {
            // Copies the tool's size into the slider only when they differ; the label is refreshed
            // either way.
            if (_toolbox.GetTool(_toolbox.Tool) is IDrawValueTool tool && tool.Size != (int)brushSizeSlider.SliderValue)
            {
                brushSizeSlider.SliderValue = tool.Size;
            }
            UpdateBrushSizeText();
        }

        private void UpdateBrushSizeText()
        {
            // Invariant culture keeps the number's formatting the same in every locale.
            brushSizeSlider.Text = _localization.GetText("LevelEditor/ContentPicker/BrushSize", brushSizeSlider.SliderValue.ToString(CultureInfo.InvariantCulture).White());
        }
        
        private void RefreshTerrainHeightValue()
        {
            // Reads the DrawHeight tool through IDrawValueTool and copies its Value into the
            // slider only when the two differ.
            if (_toolbox.GetTool(Tool.DrawHeight) is IDrawValueTool tool && tool.Value != (int)terrainHeightSlider.SliderValue)
            {
                terrainHeightSlider.SliderValue = tool.Value;
            }
            UpdateTerrainHeightText();
        }
        
        private void UpdateTerrainHeightText()
        {
            terrainHeightSlider.Text = _localization.GetText("LevelEditor/ContentPicker/TerrainHeight", terrainHeightSlider.SliderValue.ToString(CultureInfo.InvariantCulture).White());
        }
    }
}
