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
            // a window destroyed without Close is gone too
            windows.RemoveAll(x => x == null);
            return windows.Count;
        }
    }

    // Clones the prefab that Resources holds under prefabPath under this stack, on top.
    public UiWindow Push(string prefabPath)
    {
        GameObject prefab = Resources.Load(prefabPath) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("WindowStack: no prefab at " + prefabPath);
            return null;
        }

        GameObject instance = Object.Instantiate(prefab, transform);
        instance.SetActive(true);

        UiWindow window = instance.GetComponent<UiWindow>();
        if (window == null)
        {
            Debug.LogError("WindowStack: no UiWindow on " + prefabPath);
            Destroy(instance);
            return null;
        }

        windows.Add(window);
        return window;
    }

    public void Remove(UiWindow window)
    {
        windows.Remove(window);
    }
}
