public enum IframeSource
{
    None,
    Damage
}
