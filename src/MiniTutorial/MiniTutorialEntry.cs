/*
 * A single hint row whose only behavior is setting its text.
 */
using SongsOfConquest.Client.UI;
using UnityEngine;

namespace SongsOfConquest.LevelEditor.MiniTutorial
{
  public class MiniTutorialEntry : MonoBehaviour
  {
    [SerializeField]
    private UITextMesh _textMesh;

    public void SetText(string txt)
    {
      _textMesh.Text = txt;
    }
  }
}
