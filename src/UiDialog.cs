using UnityEngine;

public class UiDialog : UiWindow
{
    // the close button of the dialog
    public void OnButtonClicked_Close()
    {
        Close();
    }
}
