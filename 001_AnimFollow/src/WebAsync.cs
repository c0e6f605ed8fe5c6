using UnityEngine;

/// <summary>
/// Helper for web requests made by CreateItemManager; it keeps one instance and calls nothing on
/// it yet.
/// </summary>
public class WebAsync
{
}
