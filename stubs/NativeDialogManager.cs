// Stand-in for the native dialog plug-in: dialogs are printed; a confirm dialog waits for the
// user's answer (the example's yes / no).
using System;
using UnityEngine;

public static class NativeDialogManager
{
    static Action onYes;

    public static bool Waiting { get { return onYes != null; } }

    public static void ShowMessageDialog(string title, string message)
    {
        Engine.Print("dialog: " + title + ": " + message);
    }
    public static void ShowConfirmDialog(string title, string message, Action yesAction)
    {
        Engine.Print("confirm: " + title + ": " + message + " (yes/no)");
        onYes = yesAction;
    }

    /// <summary>The user's answer to the open confirm dialog.</summary>
    public static void Answer(bool yes)
    {
        Action action = onYes;
        onYes = null;
        if (yes && action != null) action();
    }
}
