/// <summary>
/// Lists video zone kinds, with explicit values starting from None at zero.
/// </summary>
public enum ADCVideoZoneType
{
    None = 0,
    Interstitial = 1,
    V4VC = 2
}
