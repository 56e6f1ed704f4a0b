using UnityEngine;

public class UiManager : MonoBehaviour
{
    public ContentsControllerInPlay InPlayController;
    public ContentsManager Contents;
    public WindowStack WindowStack;

    void Update()
    {
        // the back key with no window open: the exit window (a second press quits, in its own Update)
        if (Input.GetKeyDown(KeyCode.Escape) && WindowStack.Count == 0)
        {
            CloseByBackWindow.ShowDialog();
        }
    }
}
