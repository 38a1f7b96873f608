/// <summary>
/// Body part identifiers, implicitly 0 to 9, with NONE at 8 and RIGHT_HAND2 at 9.
/// </summary>
public enum BodyPart
{
    HEAD,
    LEFT_HAND,
    RIGHT_HAND,
    LEFT_FOREARM,
    RIGHT_FOREARM,
    SPINE,
    PELVIS,
    NAME_LABEL,
    NONE,
    RIGHT_HAND2
}
