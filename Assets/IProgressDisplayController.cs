/// <summary>
/// Display that is given a progress value through SetProgress.
/// </summary>
public interface IProgressDisplayController {
	void SetProgress(float value);
}
