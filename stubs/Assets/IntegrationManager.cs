// Stand-in for the ads, analytics and store SDK: no ad is shown and nothing is sent; events are
// logged. The store knows no price unless a test's own call sets one, and every purchase answers
// unpaid and grants nothing.
using System.Collections.Generic;
using UnityEngine;

public class IntegrationManager
{
    public static IntegrationManager Instance = new IntegrationManager();

    public readonly List<string> Log = new List<string>();
    readonly Dictionary<string, string> prices = new Dictionary<string, string>();

    void Write(string entry)
    {
        Log.Add(entry);
        Debug.Log("IntegrationManager: " + entry);
    }

    public void LogEvent(string name, string action, string value) { Write("event " + name + " " + action + " " + value); }
    public void LogEventWithValue(string name, string action, string value, int number) { Write("event " + name + " " + action + " " + value + " " + number); }
    public void LogScreen(string screen) { Write("screen " + screen); }

    public void ShowBanner() { Write("no banner shown"); }
    public void HideBanner() { Write("banner hidden"); }
    public void ShowAdmobInterstetials() { Write("no interstitial shown"); }
    public void ShowUnity_SkipableVideo() { Write("no video shown"); }

    /// <summary>For a test's own call only.</summary>
    public void SetLocalizePrice(string id, string price) { prices[id] = price; }
    public string getLocalizePrice(string id) { return prices.TryGetValue(id, out string price) ? price : string.Empty; }

    public bool Purchase_Consumable(string id)
    {
        Write("purchase " + id + " unpaid");
        return false;
    }
}
