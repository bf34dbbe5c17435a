using Assets.Scripts.System.Constants.Enums;
using Assets.Scripts.System.Bases;

/// <summary>
/// An object added to this class is considered to be in the Origin position,
/// which is usually (0,0,0).
/// </summary>
public class OriginPoint : MonoBehaviourBase {}
