// Stand-in of the TalkingData Game Analytics SDK (not the real one): an event is only written to the log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class TalkingDataGA
{
    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        string values = parameters == null ? "" : string.Join(", ", parameters.Select(kv => kv.Key + "=" + kv.Value));
        Debug.Log("TalkingDataGA.OnEvent " + actionId + " {" + values + "}");
    }
}
