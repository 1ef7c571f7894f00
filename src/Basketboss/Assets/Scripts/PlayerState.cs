public class PlayerState
{
    public IframeSource iframeSource;
}
