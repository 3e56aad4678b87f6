/// <summary>
/// Declares a game-state type that has no members.
/// </summary>
public enum GameState
{
}
