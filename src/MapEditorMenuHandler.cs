/*
 * Raises OnOpen only on a closed-to-open change; Close just clears the flag and raises no event.
 */
using System;
using UnityEngine;

public class MapEditorMenuHandler : MonoBehaviour
{
	public bool isOpen;
	public Action OnOpen;

	public void Open()
	{
		if (!isOpen)
		{
			isOpen = true;
			OnOpen.SafeInvoke();
		}
	}

	public void Close()
	{
		if (isOpen)
		{
			isOpen = false;
		}
	}
}
