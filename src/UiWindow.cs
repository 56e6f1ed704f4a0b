using UnityEngine;

// A window on the WindowStack: opened once pushed, and on Close it leaves the stack,
// tells its closed handler and is destroyed.
public class UiWindow : MonoBehaviour
{
    protected System.Action<UiWindow> closedHandler;
    protected object param;

    public void Open()
    {
        Open(null, null);
    }

    public void Open(System.Action<UiWindow> closedHandler, object param)
    {
        this.closedHandler = closedHandler;
        this.param = param;
    }

    public void Close()
    {
        GameInstance.Instance.uiManager.WindowStack.Remove(this);
        if (closedHandler != null)
        {
            closedHandler(this);
        }

        Destroy(gameObject);
    }
}
