// Stand-in for the Vibration plug-in: a device, so vibrating does nothing here.
public static class Vibration
{
    public static void Vibrate(long milliseconds)
    {
    }
}
