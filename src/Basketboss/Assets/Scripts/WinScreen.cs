public class WinScreen : GameOverScreen
{
}
