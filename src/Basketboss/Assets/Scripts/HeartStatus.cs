public enum HeartStatus
{
    Empty = 0,
    Half = 1,
    Full = 2
}
