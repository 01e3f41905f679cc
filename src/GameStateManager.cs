/// <summary>
/// Session-wide player state; the name comes from the Facebook login.
/// </summary>
public class GameStateManager
{
    public static string Username = string.Empty;
}
