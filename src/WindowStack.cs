using System.Collections.Generic;
using UnityEngine;

// The open windows, the last pushed on top.
public class WindowStack : MonoBehaviour
{
    private List<UiWindow> windows = new List<UiWindow>();

    public int Count
    {
        get
        {
            return windows.Count;
        }
    }

    // Clones the prefab that Resources holds under prefabPath under this stack, on top.
    public UiWindow Push(string prefabPath)
    {
        GameObject instance = Object.Instantiate(Resources.Load(prefabPath) as GameObject, transform);
        instance.SetActive(true);

        UiWindow window = instance.GetComponent<UiWindow>();
        windows.Add(window);
        return window;
    }

    public void Remove(UiWindow window)
    {
        windows.Remove(window);
    }
}
