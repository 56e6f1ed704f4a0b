/*
 * Pushes a click-shield dialog onto the window stack and opens it. Its click handler is empty, so
 * a click on it does nothing of its own.
 */
using UnityEngine;

public class SimpleClickShield : UiDialog
{
    public static string PREFAB_SimpleClickShield = "Dialog/SimpleClickShield";

    public static SimpleClickShield ShowDialog()
    {
        SimpleClickShield dialog = GameInstance.Instance.uiManager.WindowStack.Push(PREFAB_SimpleClickShield) as SimpleClickShield;

        dialog.Open();

        return dialog;
    }

    public void OnButtonClicked()
    {
    }
}
