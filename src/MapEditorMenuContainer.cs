/*
 * Shows this GameObject, then opens the first MapEditorMenuHandler found on it or its children;
 * closing hides it and closes that same handler. The isOpen flag makes repeated Open or Close
 * calls do nothing.
 */
using UnityEngine;

public class MapEditorMenuContainer : MonoBehaviour
{
    MapEditorMenuHandler _mapEditorMenuHandler;
    public bool isOpen;

    public void Open()
    {
        if (!isOpen)
        {
            isOpen = true;

            gameObject.SetActive(true);

            // The lookup runs after SetActive(true), because the default GetComponentInChildren
            // skips inactive objects.
            _mapEditorMenuHandler = GetComponentInChildren<MapEditorMenuHandler>();
            if (_mapEditorMenuHandler != null)
            {
                _mapEditorMenuHandler.Open();
            }
        }
    }

    public void Close()
    {
        if (isOpen)
        {
            isOpen = false;
            gameObject.SetActive(false);

            if (_mapEditorMenuHandler != null)
            {
                _mapEditorMenuHandler.Close();
            }
        }
    }
}
