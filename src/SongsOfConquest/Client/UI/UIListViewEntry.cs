namespace SongsOfConquest.Client.UI
{
    using System;

    /// <summary>
    /// One entry of a <see cref="UIListView"/>: a title, the caller's content and the remove and
    /// move buttons.
    /// </summary>
    public class UIListViewEntry : UITransform
    {
        private Func<object, string> _getName;

        /// <summary>The entry's index in the list.</summary>
        public int Index { get; internal set; }

        public UITextMesh Title { get; private set; }

        public UITransform Content { get; private set; }

        public UIButton RemoveButton { get; private set; }

        public UIButton MoveUpButton { get; private set; }

        public UIButton MoveDownButton { get; private set; }

        /// <summary>Raised when the entry reports a new value; the list view reports the list as updated.</summary>
        internal Action OnValueChanged;

        /// <summary>Shows the entry's new value in its title and reports it.</summary>
        public void ReportValueChanged(object value)
        {
            Title.Text = _getName != null ? _getName(value) : value?.ToString() ?? string.Empty;
            OnValueChanged?.Invoke();
        }

        internal void Build(int index, object value, Func<object, string> getName)
        {
            Index = index;
            _getName = getName;
            Title = UIElementBuilder.Create<UITextMesh>("Title", this);
            RemoveButton = UIElementBuilder.Create<UIButton>("Remove", this);
            RemoveButton.Text = "-";
            MoveUpButton = UIElementBuilder.Create<UIButton>("MoveUp", this);
            MoveUpButton.Text = "^";
            MoveDownButton = UIElementBuilder.Create<UIButton>("MoveDown", this);
            MoveDownButton.Text = "v";
            Content = UIElementBuilder.Create<UITransform>("Content", this);
            ReportValueChanged(value);
        }
    }
}
