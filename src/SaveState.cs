/// <summary>
/// Default 5 sets bits 0 and 2, so those gold items start owned.
/// </summary>
public class SaveState
{
    public int mymoney = 0;
    public int speedPowerOwned = 0;
    public int goldOwned = 5;
}
