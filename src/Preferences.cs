/// <summary>
/// The player's progress for this run: the stage chosen and how many stages are open. The values
/// live for the run and survive a scene load; nothing saves them.
/// </summary>
public class Preferences
{
    public static readonly Preferences Instance = new Preferences();
    public int Level;
    // The first stage is open from the start.
    public int LevelUnlock = 1;
}
