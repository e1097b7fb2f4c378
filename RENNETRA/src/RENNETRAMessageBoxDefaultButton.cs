/*
 * Three default-button positions, Button1 to Button3, valued 0, 1 and 2.
 */
using UnityEngine;

public enum RENNETRAMessageBoxDefaultButton
{
    Button1,
    Button2,
    Button3,
}
