/// <summary>
/// A loading sequence driven by RENNETRALoadingDialog one step at a time. The base sequence has
/// nothing to do in its steps and only shows how far loading has come.
/// </summary>
public class RENNETRALoading
{
	protected RENNETRALoadingDialog manager;
	protected int numberLoadingSteps = 1;
	protected bool enableUI;

	public RENNETRALoading(RENNETRALoadingDialog _manager, bool _enableUI)
	{
		manager = _manager;
		enableUI = _enableUI;
	}

	/// <summary>
	/// Returns true when the step is done and the dialog may go on to the next one.
	/// </summary>
	public virtual bool Update(int step)
	{
		if (enableUI && numberLoadingSteps > 0)
		{
			manager.progressPanel.UpdateProgress((float)(step + 1) / numberLoadingSteps);
		}
		return true;
	}
}
