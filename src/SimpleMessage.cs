/*
 * Shows a titled message dialog. ShowInfo, ShowWarning and ShowError only choose the title string
 * and pass on to ShowDialog, which pushes the prefab, sets both texts and opens it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleMessage : UiDialog
{
    public Text TitleText;
    public Text MessageText;

    public static string PREFAB_SimpleMessage = "Dialog/SimpleMessage";

    public static string STRING_INFO = "Information";
    public static string STRING_WARNING = "Warning";
    public static string STRING_ERROR = "Error";

    public static SimpleMessage ShowInfo(string message)
    {
        return ShowDialog(STRING_INFO, message);
    }

    public static SimpleMessage ShowWarning(string message)
    {
        return ShowDialog(STRING_WARNING, message);
    }

    public static SimpleMessage ShowError(string message)
    {
        return ShowDialog(STRING_ERROR, message);
    }

    public static SimpleMessage ShowDialog(string title, string message)
    {
        // The pushed instance is cast to SimpleMessage, so the prefab root must carry this
        // component or the text assignments below fail.
        SimpleMessage dialog = GameInstance.Instance.uiManager.WindowStack.Push(PREFAB_SimpleMessage) as SimpleMessage;

        dialog.TitleText.text = title;
        dialog.MessageText.text = message;

        dialog.Open();

        return dialog;
    }
}
