// Stand-in for the local-notification plug-in binding: a device service, so a plain stand-in.
// Schedule and Cancel are staged and take effect on Commit, as a batch to the device; the
// committed notifications are readable (non-Unity) in NotificationBinding.Scheduled.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NotificationBinding
{
    /// <summary>Non-Unity: one scheduled local notification.</summary>
    public class StandInNotification
    {
        public int Id;
        public string Title;
        public DateTime FireDate;
        public long RepeatSeconds;
    }

    static readonly List<Action> staged = new List<Action>();

    /// <summary>Non-Unity: the committed notifications, by id order of scheduling.</summary>
    public static readonly List<StandInNotification> Scheduled = new List<StandInNotification>();

    public static void Cancel(int id)
    {
        staged.Add(() => Scheduled.RemoveAll(n => n.Id == id));
    }

    public static void Schedule(int id, string title, string text, DateTime fireDate, long repeatSeconds, bool sound, Color32 color)
    {
        var n = new StandInNotification { Id = id, Title = title, FireDate = fireDate, RepeatSeconds = repeatSeconds };
        staged.Add(() =>
        {
            Scheduled.RemoveAll(x => x.Id == id);
            Scheduled.Add(n);
        });
    }

    public static void Commit()
    {
        foreach (var a in staged) a();
        staged.Clear();
        foreach (var n in Scheduled)
            Debug.Log("[Notification stand-in] #" + n.Id + " at " + n.FireDate.ToString("yyyy-MM-dd HH:mm:ss") + (n.RepeatSeconds > 0 ? " every " + n.RepeatSeconds + "s" : "") + ": " + n.Title);
    }
}
