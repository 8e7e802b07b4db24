// Stand-in for the Cardboard SDK (Pose3D): an orientation the host turns the head with.
using UnityEngine;

public class Pose3D
{
    public Quaternion Orientation { get; set; } = Quaternion.identity;
}
