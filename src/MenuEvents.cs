/// <summary>
/// Menu events: the launch of the player's ship from the hangar.
/// </summary>
public static class MenuEvents
{
    public static event LaunchShipCall LaunchShipEvent;

    public delegate void LaunchShipCall();

    public static void LaunchShip()
    {
        if (LaunchShipEvent != null)
        {
            LaunchShipEvent();
        }
    }
}
