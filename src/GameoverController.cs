/*
 * Runs a gaze-driven game-over menu for a two-eye display. OnEnable looks up the crosshairs and
 * Play/Quit buttons under DisplayCanvas, stops head tracking and instead rotates PositionCamera
 * from the Cardboard head pose. UpdateUI is fed gaze hit points, places a crosshair per eye and
 * tests the left crosshair against the left-eye buttons; entering one enlarges both eyes' copies
 * and starts a fill ring. Update advances that ring on unscaled time and, after WaitTime seconds,
 * restarts the game for Play or loads the birthplace scene for Quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityUtilities;

public class GameoverController : MonoBehaviour
{
    private const string Root = "DisplayCanvas";

    /// <summary>
    /// Seconds the crosshair must stay on a button before its action fires.
    /// </summary>
    private const float WaitTime = 2f;

    public CardboardHead Head;

    /// <summary>
    /// The crosshair object.
    /// </summary>
    private RectTransform _leftUICrosshair;
    private Image[] _leftUICrosshairRenders;
    private RectTransform _rightUICrosshair;
    private Image[] _rightUICrosshairRenders;

    public Camera PositionCamera;

    private Transform _leftPlay;
    private Transform _leftQuit;
    private Transform _rightPlay;
    private Transform _rightQuit;
    private Transform _hideCanvas;
    private RectTransform _leftPlayRect;
    private RectTransform _leftQuitRect;

    private float _lastAngleX;
    private float _lastAngleY;
    private float _offsetAngleX;
    private float _offsetAngleY;
    private float _angleX;
    private float _angleY;

    private bool _enterRePlay;
    private bool _enterEnd;
    private float _waitTime;
    
    private void OnEnable()
    {
        _leftUICrosshair = transform.FindChild(Root + "/CrosshairLeft").GetComponent<RectTransform>();
        _leftUICrosshairRenders = _leftUICrosshair.GetComponentsInChildren<Image>(true);
        _rightUICrosshair = transform.FindChild(Root + "/CrosshairRight").GetComponent<RectTransform>();
        _rightUICrosshairRenders = _rightUICrosshair.GetComponentsInChildren<Image>(true);
        _leftPlay = transform.FindChild(Root + "/Left/Play");
        _leftQuit = transform.FindChild(Root + "/Left/Quit");
        _rightPlay = transform.FindChild(Root + "/Right/Play");
        _rightQuit = transform.FindChild(Root + "/Right/Quit");

        _hideCanvas = transform.FindChild("HiddenCanvas");

        // Subscribed here and removed in OnDisable, so repeated enable and disable cycles do not
        // stack handlers.
        Head.OnHeadUpdated += Head_OnHeadUpdated;
        Head.trackPosition = false;
        Head.trackRotation = false;

        _leftPlayRect = _leftPlay.GetComponent<RectTransform>();
        _leftQuitRect = _leftQuit.GetComponent<RectTransform>();

        ToggleImage();
    }

    private void OnDisable()
    {
        Head.OnHeadUpdated -= Head_OnHeadUpdated;
        Head.trackRotation = true;
    }

    private void Head_OnHeadUpdated(GameObject head)
    {
        // Applies the head orientation to PositionCamera's local rotation while the head's own
        // tracking is off.
        PositionCamera.transform.localRotation = Cardboard.SDK.HeadPose.Orientation;
    }

    /// <summary>
    /// Updates the user interface.
    /// </summary>
    /// <param name="intersectionPosition">Intersection position.</param>
    public void UpdateUI(Vector3 intersectionPosition)
    {
        Vector3 left = CalcLeftEyePosition(intersectionPosition);
        Vector3 right = CalcRightEyePosition(intersectionPosition);
        _leftUICrosshair.anchoredPosition = left;
        _rightUICrosshair.anchoredPosition = right;
        
        // 判断进入ENTER
        Rect rect = new Rect(_leftPlayRect.parent.localPosition.x + _leftPlayRect.localPosition.x - _leftPlayRect.sizeDelta.x*0.5f,
                            _leftPlayRect.parent.localPosition.y + _leftPlayRect.localPosition.y - _leftPlayRect.sizeDelta.y*0.5f,
                            _leftPlayRect.sizeDelta.x, _leftPlayRect.sizeDelta.y);
        // The button rect is built in the parent's space: centre = parent.localPosition +
        // localPosition, size = sizeDelta; e.g. parent at (0,0) and button at (100,50) sized
        // 200x80 give x 0–200, y 10–90. Only the left crosshair is tested; the right-eye button
        // just mirrors the scale.
        if (rect.Contains(_leftUICrosshair.anchoredPosition))
        {
            _leftPlay.transform.localScale = new Vector3(1.2f,1.2f,1);
            _rightPlay.transform.localScale = new Vector3(1.2f,1.2f,1);
            // The flag edge makes ToggleImage run once per entry, restarting the wait timer and
            // fill ring instead of resetting them every frame.
            if (!_enterRePlay)
            {
                _enterRePlay = true;
                ToggleImage(true);
            }
        }
        else
        {
            _leftPlay.transform.localScale = Vector3.one;
            _rightPlay.transform.localScale = Vector3.one;
            if (_enterRePlay)
            {
                _enterRePlay = false;
                ToggleImage();
            }
        }
        
        rect = new Rect(_leftQuitRect.parent.localPosition.x + _leftQuitRect.localPosition.x - _leftQuitRect.sizeDelta.x*0.5f,
                            _leftQuitRect.parent.localPosition.y + _leftQuitRect.localPosition.y - _leftQuitRect.sizeDelta.y*0.5f,
                            _leftQuitRect.sizeDelta.x, _leftQuitRect.sizeDelta.y);
        if (rect.Contains(_leftUICrosshair.anchoredPosition))
        {
            _leftQuit.transform.localScale = new Vector3(1.2f,1.2f,1);
            _rightQuit.transform.localScale = new Vector3(1.2f,1.2f,1);
            if (!_enterEnd)
            {
                _enterEnd = true;
                ToggleImage(true);
            }
        }
        else
        {
            _leftQuit.transform.localScale = Vector3.one;
            _rightQuit.transform.localScale = Vector3.one;
            if (_enterEnd)
            {
                _enterEnd = false;
                ToggleImage();
            }
        }
    }

    private Vector3 CalcLeftEyePosition(Vector3 position)
    {
        // Example: hit x 400 with hidden-canvas scale 2 gives 400/2*0.5 = 100, minus 320 = -220
        // for the left eye; the right eye gets 100 + 320 = 420. y is only divided by the scale.
        float x = position.x/_hideCanvas.localScale.x*0.5f - 320f;
        float y = position.y/_hideCanvas.localScale.y;
        return new Vector3(x,y,0);
    }

    private Vector3 CalcRightEyePosition(Vector3 position)
    {
        float x = position.x/_hideCanvas.localScale.x*0.5f + 320f;
        float y = position.y/_hideCanvas.localScale.y;
        return new Vector3(x,y,0);
    }

    

    private float ClampAngle(float angle, float min, float max)
    {
        return angle;
    }
    
    /// <summary>
    /// Expects the first Image found under each crosshair to be the plain mark and the second the
    /// fill ring; loading shows the empty ring, otherwise the mark. Resetting _waitTime restarts
    /// the countdown on every state change.
    /// </summary>
    private void ToggleImage(bool loading = false)
    {
        _waitTime = 0;
        _leftUICrosshairRenders[0].gameObject.SetActive(!loading);
        _leftUICrosshairRenders[1].gameObject.SetActive(loading);
        _leftUICrosshairRenders[1].fillAmount = 0;
        _rightUICrosshairRenders[0].gameObject.SetActive(!loading);
        _rightUICrosshairRenders[1].gameObject.SetActive(loading);
        _rightUICrosshairRenders[1].fillAmount = 0;
    }

    private void Update()
    {
        if (_enterRePlay)
        {
            // Unscaled time keeps the countdown running whatever Time.timeScale is; after 0.5 s
            // the fill is 0.25.
            _waitTime += Time.unscaledDeltaTime;
            _leftUICrosshairRenders[1].fillAmount = _waitTime/WaitTime;
            _rightUICrosshairRenders[1].fillAmount = _waitTime/WaitTime;
            if (_waitTime.GreaterThanOrEquals(WaitTime))
            {
                // Play wins if both flags are set; timeScale is restored to 1 after restarting the
                // game scene.
                GameSceneController.Instnace.Initialize();
                Time.timeScale = 1;
            }
        }
        else if (_enterEnd)
        {
            _waitTime += Time.unscaledDeltaTime;
            _leftUICrosshairRenders[1].fillAmount = _waitTime/WaitTime;
            _rightUICrosshairRenders[1].fillAmount = _waitTime/WaitTime;
            if (_waitTime.GreaterThanOrEquals(WaitTime))
            {
                SceneManager.LoadScene("birthplace");
                Time.timeScale = 1;
            }
        }
    }
}
