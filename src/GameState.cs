/// <summary>
/// Whether the game is between waves or a wave is being played.
/// </summary>
public enum GameState
{
    WaitForNextWave,
    Playing
}
