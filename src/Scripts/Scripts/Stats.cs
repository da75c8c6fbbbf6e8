/*
 * Asset holding the maximum health that Health starts from and resets to.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Stats")]
public class Stats : ScriptableObject
{
    [Header("Base")]
    public int maxHealth;

}
