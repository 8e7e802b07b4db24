// Stand-in for the Cardboard SDK (CardboardHead): applies the head pose to its transform each frame.
using System;
using UnityEngine;

public class CardboardHead : MonoBehaviour
{
    public bool trackRotation = true;
    public bool trackPosition = true;

    public event Action<GameObject> OnHeadUpdated;

    private void Update()
    {
        if (trackRotation)
        {
            transform.localRotation = Cardboard.SDK.HeadPose.Orientation;
        }
        if (OnHeadUpdated != null)
        {
            OnHeadUpdated(gameObject);
        }
    }
}
