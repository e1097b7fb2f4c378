/*
 * A dialog handler holding a loading object; its show hook does nothing.
 */
using UnityEngine;

public class BCDXUIUserAuthenticator : BCDXUIBaseDialogHandler
{
    public GameObject loading;

	public override void OnBeginShow(object parameter)
	{

	}
}
