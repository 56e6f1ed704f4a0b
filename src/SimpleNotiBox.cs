/*
 * Pushes the notification prefab onto the window stack, fills in its title and message texts, then
 * opens it; the Icon image keeps whatever the prefab set.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleNotiBox : UiDialog
{
    public Image Icon;
    public Text TitleText;
    public Text MessageText;

    public static string PREFAB_SimpleNotiBox = "Dialog/SimpleNotiBox";

    public static SimpleNotiBox Show(string title, string message)
    {
        SimpleNotiBox dialog = GameInstance.Instance.uiManager.WindowStack.Push(PREFAB_SimpleNotiBox) as SimpleNotiBox;

        dialog.TitleText.text = title;
        dialog.MessageText.text = message;

        dialog.Open();

        return dialog;
    }
}
