/*
 * Write-only switch that MiniPlayerPivot sets on child components when it hides or shows a player.
 */
using UnityEngine;
using UnityEngine.UI;

public interface IDeactivateable
{
    bool IsDeactivated { set; }
}
