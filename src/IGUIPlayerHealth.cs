/*
 * Read-only health view for the GUI, with a change event that passes the source.
 */
using System;
using UnityEngine;

public interface IGUIPlayerHealth : IGUIPlayerInterface
{
    int HitPoints { get; }
    int MaxHitPoints { get; }
    event Action<IGUIPlayerHealth> OnHealthChanged;
}
