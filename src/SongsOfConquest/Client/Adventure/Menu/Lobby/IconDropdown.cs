/*
 * Fills one drop-down with a button for each value of whichever setting it is opened for. Each
 * SetupAs method turns its values into Choice entries, and each entry's Select raises the matching
 * On callback with that value and the team id. Open always calls Close first, so only the buttons
 * of the latest setup exist. Pressing a button closes the drop-down before its choice runs, so the
 * handler finds it already closed and may open it again. If the owner has not set a callback,
 * choosing from that list does nothing.
 */
namespace SongsOfConquest.Client.Adventure.Menu.Lobby
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SongsOfConquest.Client.UI;
    using SongsOfConquest.Common;
    using SongsOfConquest.Common.Gamestate;
    using UnityEngine;

    /// <summary>
    /// A drop-down of icons opened beside a player's setting (colour, faction, starting commander,
    /// partnership, AI mode). It lists one button per choice; pressing one closes the drop-down and
    /// reports the choice with the player's team.
    /// </summary>
    public class IconDropdown : UITransform
    {
        /// <summary>
        /// The buttons of the list that is open now; Close destroys them and empties the list.
        /// </summary>
        private readonly List<UIButton> _buttons = new List<UIButton>();

        public Action<int, int> OnChangeColor { get; set; }

        public Action<int, int> OnChangeFaction { get; set; }

        public Action<CommanderReference, int> OnChangeWielder { get; set; }

        public Action<int, int> OnChangePartnership { get; set; }

        public Action<QuickPlaySettings.AiMode, int> OnChangeQuickPlayAIMode { get; set; }

        /// <summary>
        /// Lists the colours: the ones other players use can't be chosen, unowned ones are left out.
        /// </summary>
        public void SetupAsColor(Vector3 position, int teamId, int[] ownedColors, IEnumerable<int> usedColors, int currentColor)
        {
            // A null usedColors counts as no colours in use. ToList reads the sequence once, so
            // the Contains checks below don't enumerate it again for every colour.
            var used = usedColors?.ToList() ?? new List<int>();
            // Only owned colours get a button. A colour can be pressed if it is the player's own
            // or no one uses it: with current 2 and used {2, 5}, colour 2 can be pressed and
            // colour 5 is greyed out.
            Open(position, ownedColors.Select(color => new Choice(
                color.ToString(),
                color == currentColor || !used.Contains(color),
                () => OnChangeColor?.Invoke(color, teamId))));
        }

        /// <summary>Lists the factions, the random one by name.</summary>
        public void SetupAsFaction(Vector3 position, int teamId, List<int> factions, int currentFaction)
        {
            // RandomIndex is labelled "Random" and every other faction shows its number. All
            // factions can be pressed.
            Open(position, factions.Select(faction => new Choice(
                faction == FactionReference.RandomIndex ? "Random" : faction.ToString(),
                true,
                () => OnChangeFaction?.Invoke(faction, teamId))));
        }

        public void SetupAsWielder(Vector3 position, int teamId, List<CommanderReference> wielders, CommanderReference currentWielder)
        {
            // If a wielder's ToString returns null, its button gets empty text.
            Open(position, wielders.Select(wielder => new Choice(
                wielder.ToString() ?? string.Empty,
                true,
                () => OnChangeWielder?.Invoke(wielder, teamId))));
        }

        /// <summary>Lists one partnership per player; players with the same one are allies.</summary>
        public void SetupAsPartnership(Vector3 position, int playerCount, int currentPartnership, int teamId)
        {
            // Offers partnerships 0 to playerCount - 1, labelled from 1. With 3 players the
            // buttons read 1, 2, 3 and report 0, 1, 2. A count of 0 or less still gives one
            // choice.
            Open(position, Enumerable.Range(0, Math.Max(1, playerCount)).Select(partnership => new Choice(
                (partnership + 1).ToString(),
                true,
                () => OnChangePartnership?.Invoke(partnership, teamId))));
        }

        public void SetupAsQuickPlayAiMode(Vector3 position, int teamId, QuickPlaySettings.AiMode currentMode)
        {
            // One button for every AiMode value, labelled with the value's name.
            Open(position, Enum.GetValues(typeof(QuickPlaySettings.AiMode)).Cast<QuickPlaySettings.AiMode>().Select(mode => new Choice(
                mode.ToString(),
                true,
                () => OnChangeQuickPlayAIMode?.Invoke(mode, teamId))));
        }

        /// <summary>
        /// With no buttons, this only hides the drop-down.
        /// </summary>
        public void Close()
        {
            foreach (var button in _buttons)
            {
                button.Destroy();
            }

            _buttons.Clear();
            Active = false;
        }

        /// <summary>
        /// Creates the buttons in the order the choices come and then shows the drop-down. Every
        /// public setup goes through here.
        /// </summary>
        private void Open(Vector3 position, IEnumerable<Choice> choices)
        {
            // Clears the previous setup's buttons so two lists don't pile up.
            Close();
            Position = position;
            foreach (var choice in choices)
            {
                // Each button is a child of the drop-down and is named after its text.
                var button = UIElementBuilder.Create<UIButton>("Choice: " + choice.Text, this);
                button.Text = choice.Text;
                button.Interactable = choice.Interactable;
                var select = choice.Select;
                // The click closes the drop-down and destroys every button, the clicked one
                // included, before the choice's action runs.
                button.OnClicked += () =>
                {
                    Close();
                    select();
                };
                _buttons.Add(button);
            }

            Active = true;
        }

        /// <summary>
        /// One entry of the list: its label, whether it can be pressed, and the action run when it
        /// is pressed.
        /// </summary>
        private readonly struct Choice
        {
            public Choice(string text, bool interactable, Action select)
            {
                Text = text;
                Interactable = interactable;
                Select = select;
            }

            public string Text { get; }

            public bool Interactable { get; }

            public Action Select { get; }
        }
    }
}
