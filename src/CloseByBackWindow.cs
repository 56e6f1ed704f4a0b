/*
 * Pushes the "close by back" prefab onto the window stack and opens it. While it runs, pressing
 * Escape quits the application; otherwise it closes itself after two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloseByBackWindow : UiDialog
{
    public static string PREFAB_Path = "Dialog/CloseByBackWindow";

    public static CloseByBackWindow ShowDialog()
    {
        CloseByBackWindow dialog = GameInstance.Instance.uiManager.WindowStack.Push(PREFAB_Path) as CloseByBackWindow;

        dialog.Open();

        return dialog;
    }

    private float elapsedInS;

    void Update()
    {
        elapsedInS += Time.deltaTime;
        // The time is summed from frame deltas, so the dialog closes on the first frame on which 2
        // seconds or more have passed.
        if (elapsedInS >= 2f)
        {
            Close();
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void OnButtonClicked_Exit()
    {
        Application.Quit();
    }
}
