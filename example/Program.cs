using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part for a player's first run. Opens the consent scene, accepts the
/// dialog, waits for the main menu, opens the armory and prints the gold and the card shown.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Hook();
        Scenes.Compose((int)Scene.Consent);
        GdprDialog gdpr = UnityEngine.Object.FindObjectOfType<GdprDialog>();
        while (MainMenuManager.Instance == null)
        {
            Host.Frame();
            if (gdpr != null && gdpr.Dialog.activeSelf)
            {
                Console.WriteLine("Consent dialog shown: accepting");
                Host.Click(Named<Button>(gdpr.Dialog, "Accept").gameObject);
                gdpr = null;
            }
        }
        Console.WriteLine("Main menu loaded");

        Host.Click(Named<Button>(MainMenuManager.Instance.gameObject, "Armory").gameObject);
        Host.Run(1f);
        ItemCardBase card = UnityEngine.Object.FindObjectOfType<ItemCardBase>();
        Console.WriteLine("Gold: " + Named<Text>(card.transform.parent.gameObject, "GoldLabel").text);
        Console.WriteLine("Armory card: " + Named<Text>(card.gameObject, "itemName").text
            + ", price " + Named<Text>(card.gameObject, "itemPrice").text);
        Console.WriteLine("Errors: " + Host.Errors.Count);
    }

    private static T Named<T>(GameObject root, string name) where T : Component
    {
        foreach (T component in root.GetComponentsInChildren<T>(true))
        {
            if (component.name == name)
                return component;
        }
        throw new InvalidOperationException(name + " not found");
    }
}
