// Stand-in for the Cardboard SDK (Cardboard): the device's head pose, set by the host.
public class Cardboard
{
    public static Cardboard SDK { get; } = new Cardboard();

    public Pose3D HeadPose { get; } = new Pose3D();
}
