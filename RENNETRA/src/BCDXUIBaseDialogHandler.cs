/// <summary>
/// Base of the dialogs that RENNETRAGuiManager shows and hides. OnInit runs once on Awake; the
/// show and hide calls pass on the caller's parameter. Button clicks reach the dialog's own
/// OnClick through NGUI, which sends it up from the clicked child.
/// </summary>
public class BCDXUIBaseDialogHandler : ComplexMonobehaviour
{
	public override void Init()
	{
		OnInit();
	}

	public virtual void OnInit()
	{
	}

	public virtual void OnBeginShow(object parameter)
	{
	}

	public virtual void OnBeginHide(object parameter)
	{
	}
}
