/*
 * Shows a progress value by moving a banner between Start and End, scrolling a shared rope texture
 * and lighting a torch on frames where progress rises. Update reads the public Progress field and
 * compares it with the last value it saw.
 */
using UnityEngine;

public class ProgressBannerMB : MonoBehaviour, IProgressDisplayController
{
    public Transform ProgressObject;
    public Transform Start;
    public Transform End;
    public float Speed = 0.02f;
    public float MinDistance = 0.01f;

    [Range(0f, 1f)]
    public float Progress;
    private float _previousProgress;
    private Vector3 _target;
    private Vector3 _difference;
    private Vector3 _movement;

    public Renderer[] RopeRenderers;
    private Material _ropeMaterial;
    public float RopeSpeed;
    private Vector2 _uv;

    public TorchColour Torch;

    public void SetProgress(float value)
    {
        Progress = value;
    }

    private void Awake()
    {
        // Reading material gives the first renderer its own instance; assigning that instance to
        // every rope makes one offset change scroll them all.
        _ropeMaterial = RopeRenderers[0].material;
        // Starting at the current position means nothing moves until Progress first changes.
        _target = ProgressObject.position;

        foreach (var rendererComponent in RopeRenderers)
        {
            rendererComponent.material = _ropeMaterial;
        }
    }

    private void Update()
    {
        if (Progress != _previousProgress)
        {
            if (Progress > _previousProgress)
            {
                Torch.SetLit(true);
            }
            else
            {
                Torch.SetLit(false);
            }

            UpdateProgress(Progress);
            _previousProgress = Progress;
        }
        else
        {
            Torch.SetLit(false);
            ShowProgress(Progress);
        }
    }

    private void UpdateProgress(float progress)
    {
        // Vector3.Lerp clamps progress to 0..1, so values outside that range stop the banner at
        // Start or End.
        _target = Vector3.Lerp(Start.position, End.position, progress);

        // The banner steps here and keeps stepping on later frames until it reaches the target.
        ShowProgress(Progress);

        // Example: progress 0.5 with RopeSpeed 4 sets the texture's vertical offset to 2.
        _uv.y = progress * RopeSpeed;
        _ropeMaterial.mainTextureOffset = _uv;
    }

    private void ShowProgress(float progress)
    {
        // Moves at most Speed per frame. With a gap of 0.04 and Speed 0.02, one frame steps 0.02
        // and the next covers the remaining 0.02 exactly.
        if ((_target - ProgressObject.position).magnitude > MinDistance)
        {
            _difference = _target - ProgressObject.position;
            _movement = _difference;

            if (_difference.magnitude > Speed)
            {
                _movement = _difference.normalized*Speed;
            }

            ProgressObject.position += _movement;
        }

        // _difference holds the gap measured before the last step taken, not the gap left after
        // it.
        if (_difference.magnitude < MinDistance)
        {
            ProgressObject.position = _target;
        }
    }
}
