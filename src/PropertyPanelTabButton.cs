/*
 * Tab button that marks its selected state by showing or hiding a frame image and switching its
 * label between two inspector-set colors. The caller decides which tab is selected.
 */
using SongsOfConquest.Client.UI;
using UnityEngine;
using UnityEngine.UI;

public class PropertyPanelTabButton : UIButton
{
    [SerializeField] private UIImage _activeFrame;
    [SerializeField] private UITextMesh _activeText;

    [SerializeField] private Color _nonActiveTextColor;
    [SerializeField] private Color _activeTextColor;

    public void SetAsNotSelected()
    {
        _activeFrame.Active = false;
        _activeText.color = _nonActiveTextColor;
    }

    public void SetAsSelected()
    {
        _activeFrame.Active = true;
        _activeText.color = _activeTextColor;
    }
}
