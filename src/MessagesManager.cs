/*
 * Builds each dialog from code when it is shown: a new root with a Canvas and this component,
 * child objects for the optional icon, the title and the text, then one or two buttons. The
 * callback is stored on the dialog, and a button press destroys the root and invokes the callback
 * once with that button's answer. The public overloads differ only in whether a cancel button and
 * a callback exist.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message dialog built in the scene: title, text and buttons. A button calls back with true
/// (confirm) or false (cancel) and closes the dialog.
/// </summary>
public class MessagesManager : MonoBehaviour
{
    private Action<bool> _callback;

    public static void ShowDialog(string title, string text)
    {
        Create(null, title, text, XLocalization.Get("ok"), null, null);
    }

    public static void ShowDialog(string title, string text, string confirm, string cancel, Action<bool> callback)
    {
        Create(null, title, text, confirm, cancel, callback);
    }

    /// <summary>
    /// Shows a received reward; with plus set the amount reads as a gain ("+100").
    /// </summary>
    public static void ShowReward(Sprite icon, string text, bool plus)
    {
        Create(icon, XLocalization.Get("rewardTitle"), plus ? "+" + text : text, XLocalization.Get("ok"), null, null);
    }

    private static void Create(Sprite icon, string title, string text, string confirm, string cancel, Action<bool> callback)
    {
        GameObject root = new GameObject("MessagesDialog");
        root.AddComponent<Canvas>();
        MessagesManager dialog = root.AddComponent<MessagesManager>();
        dialog._callback = callback;
        if (icon != null)
        {
            dialog.AddChild(root, "Icon").AddComponent<Image>().sprite = icon;
        }
        dialog.AddChild(root, "Title").AddComponent<Text>().text = title;
        dialog.AddChild(root, "Text").AddComponent<Text>().text = text;
        dialog.AddButton("Confirm", confirm, true);
        // A null cancel label means the dialog gets only the confirm button.
        if (cancel != null)
        {
            dialog.AddButton("Cancel", cancel, false);
        }
    }

    private GameObject AddChild(GameObject parent, string childName)
    {
        GameObject child = new GameObject(childName);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    private void AddButton(string buttonName, string label, bool answer)
    {
        GameObject button = AddChild(gameObject, buttonName);
        button.AddComponent<Image>();
        button.AddComponent<Button>().onClick.AddListener(() => Close(answer));
        AddChild(button, "Label").AddComponent<Text>().text = label;
    }

    private void Close(bool answer)
    {
        // Destroy takes effect at the end of the frame, so the callback still runs while the
        // dialog exists.
        Destroy(gameObject);
        if (_callback != null)
        {
            // The callback is cleared before it runs, so a second press in the same frame cannot
            // call it twice.
            Action<bool> callback = _callback;
            _callback = null;
            callback(answer);
        }
    }
}
