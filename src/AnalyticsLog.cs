/*
 * Static shortcut that forwards an analytics event name and its string parameters to
 * PluginManager.Instance.analytics.
 */
using System;
using BrivaRex;
using UnityEngine;
using Object = UnityEngine.Object;
using Library.Extensions;

public static class AnalyticsLog {
    public static void LogEvent(string name, params string[] parameters) {
        PluginManager.Instance.analytics.LogEvent(name, parameters);
    }
}
