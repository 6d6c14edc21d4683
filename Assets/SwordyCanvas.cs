/*
 * Keeps one canvas instance reachable through the static Instance property, which exposes its
 * serialized UI views through read-only properties. The first canvas to wake claims Instance and
 * forces the fade and system menu views active. Any later canvas destroys its own GameObject.
 */
using Extensions;
using UnityEngine;
using UnityEngine.UI;

public class SwordyCanvas : MonoBehaviour
{
    [SerializeField] private GameModeView _gameModeView = null;
    public static SwordyCanvas Instance { get; private set; }
    public GameModeView GameModeView { get { return _gameModeView; } }

    [SerializeField] private EndOfMatchMenuView _endOfMatchMenuView = null;
    public EndOfMatchMenuView EndOfMatchMenuView { get { return _endOfMatchMenuView; } }

    [SerializeField] private FullScreenFade _fullScreenFade = null;
    public FullScreenFade FullScreenFade { get { return _fullScreenFade; } }

    [SerializeField] private BotCountView _botCountView = null;
    public BotCountView BotCountView { get { return _botCountView; } }

    [SerializeField] private JoinInfoView _joinView = null;
    public JoinInfoView JoinView { get { return _joinView; } }

    [SerializeField] private SystemMenuView _systemMenuView = null;
    public SystemMenuView SystemMenuView { get { return _systemMenuView; } }

    private void Awake()
    {
        // A duplicate is removed with its whole GameObject, and Unity's Destroy finishes at the
        // end of the frame.
        if( Instance != null && Instance != this)
        {
            Destroy( gameObject );
        }
        else
        {
            Instance = this;
            // These two views are activated even if they were left disabled in the scene, and this
            // happens only on the canvas that keeps Instance.
            _fullScreenFade.gameObject.SetActive( true );
            _systemMenuView.gameObject.SetActive( true );
        }
    }
}
