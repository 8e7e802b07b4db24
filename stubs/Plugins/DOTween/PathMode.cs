// Stand-in for the DOTween plug-in (DG.Tweening.PathMode); paths move in 3D whatever the mode.
namespace DG.Tweening
{
    public enum PathMode
    {
        Full3D
    }
}
