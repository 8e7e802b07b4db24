/// <summary>
/// The guns, valued as the Gun sheet's IDs; Unknown is the unset value.
/// </summary>
public enum GunType
{
    Unknown = 0,
    DesertEagle = 1,
    Ak47 = 2
}
