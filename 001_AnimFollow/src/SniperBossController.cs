using UnityEngine;

/// <summary>
/// Marks a sniper-level boss; StealthEnemyCollector keeps the bosses inside its sphere in bossList.
/// </summary>
public class SniperBossController : MonoBehaviour {
}
