/// <summary>
/// Three progress stages, and an interface reporting progress as a float along with its stage.
/// </summary>
public enum ProgressableStatus { Pending, Running, Finished };

public interface IProgressable
{
    float GetProgress();
    ProgressableStatus GetProgressStatus();
}
