// Stand-in for the push notification service: nothing registers with a push server; each call is
// logged.
using System;

public class Notifications
{
    static readonly Notifications single = new Notifications();

    public static Notifications instance { get { return single; } }

    public void Init()
    {
        Console.WriteLine("[Notifications] Init");
    }
}
