/*
 * Option enums for a message box, plus a callback delegate that receives the dialog result and
 * returns a bool.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FH.MessageBox
{
    public enum MessageBoxButtons
    {
        OK = 0,
        OKCancel = 1,
        AbortRetryIgnore = 2,
        YesNoCancel = 3,
        YesNo = 4,
        RetryCancel = 5
    }

    public enum MessageBoxIcon
    {
        None = 0,
        Hand = 1,
        Exclamation = 2,
        Asterisk = 3,
        Stop = 4,
        Error = 5,
        Warning = 6,
        Information = 7
    }

    public enum MessageBoxDefaultButton
    {
        /// <summary>
        /// Values are zero-based, so each one is one less than its button number: Button1 is 0 and
        /// Button3 is 2.
        /// </summary>
        Button1 = 0,
        Button2 = 1,
        Button3 = 2
    }

    public delegate bool MessageCallback(RENNETRADialogResult result);
}
