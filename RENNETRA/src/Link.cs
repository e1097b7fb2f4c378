/*
 * Opens the URL typed into an input field, either through Unity or by evaluating window.open in
 * the hosting page.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Link : MonoBehaviour
{
    public InputField Field;

    public void OpenLink()
    {
        Application.OpenURL(Field.text);
    }

    public void OpenLinkJS()
    {
        // Backslashes are doubled first, so the backslashes added for quotes and line breaks are
        // not doubled again inside the single-quoted string.
        string url = (Field.text ?? string.Empty)
            .Replace("\\", "\\\\")
            .Replace("'", "\\'")
            .Replace("\r", "\\r")
            .Replace("\n", "\\n");
        Application.ExternalEval("window.open('" + url + "');");
    }

    public void OpenLinkJSPlugin()
    {
    }
}
