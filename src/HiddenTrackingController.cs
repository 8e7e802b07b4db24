/*
 * Acts as the gaze pointer for the game-over screen: while enabled it is registered with
 * GazeInputModule, and each gaze start or stay passes the hit point to
 * GameoverController.UpdateUI. The exit, trigger and enable callbacks do nothing.
 */
using UnityEngine;

public class HiddenTrackingController : MonoBehaviour, ICardboardPointer
{
    private const float kReticleMinInnerAngle = 0f;
    private const float kReticleMinOuterAngle = 0.5f;
    private const float kReticleGrowthAngle = 1.5f;
    
    private Material materialComp;
    private GameObject targetObj;

    private float reticleInnerAngle;
    private float reticleInnerDiameter;
    private float reticleOuterDiameter;

    public GameoverController GameoverController;

    public int reticleSegments = 20;
   
    public float reticleGrowthSpeed = 8f;

    private float reticleOuterAngle = 0.5f;
    private float reticleDistanceInMeters = 10f;
    private const float kReticleDistanceMin = 0.75f;
    private const float kReticleDistanceMax = 10f;

    private void OnEnable()
    {
        // Replaces whichever pointer GazeInputModule held; GameoverController must be assigned
        // before gaze events arrive.
        GazeInputModule.cardboardPointer = this;
    }

    private void OnDisable()
    {
        // Clears the pointer only if it is still this one, so disabling this object does not
        // unregister a pointer enabled after it.
        if (GazeInputModule.cardboardPointer == (ICardboardPointer)this)
        {
            GazeInputModule.cardboardPointer = null;
        }
    }

    public void OnGazeEnabled() { }

    public void OnGazeDisabled() { }

    public void OnGazeStart(Camera camera, GameObject targetObject, Vector3 intersectionPosition)
    {
        SetGazeTarget(intersectionPosition);
        GameoverController.UpdateUI(intersectionPosition);
    }

    public void OnGazeStay(Camera camera, GameObject targetObject, Vector3 intersectionPosition)
    {
        SetGazeTarget(intersectionPosition);
        GameoverController.UpdateUI(intersectionPosition);
    }

    public void OnGazeExit(Camera camera, GameObject targetObject) { }

    public void OnGazeTriggerStart(Camera camera) { }

    public void OnGazeTriggerEnd(Camera camera) { }

    private void SetGazeTarget(Vector3 target) { }
}
