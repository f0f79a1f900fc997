using System.Linq;
using UnityEngine;

/// <summary>
/// Extension methods for IDeactivateable.
/// </summary>
public static class DeactivateableExtensions
{
    /// <summary>
    /// Deactivates all components.
    /// </summary>
    /// <param name="obj">The object on which the method is invoked.</param>
    /// <param name="deactivate">If <b>true</b> then deactivate, if <b>false</b> then activate.</param>
    public static void DeactivateAllComponents(this IDeactivateable obj, bool deactivate)
    {
        // obj must be a MonoBehaviour. Otherwise mono is null and GetComponents throws
        // NullReferenceException.
        MonoBehaviour mono = obj as MonoBehaviour;
        // This includes obj itself, so every IDeactivateable on the same GameObject gets the same
        // flag.
        var comps = mono.GetComponents(typeof(IDeactivateable)).Cast<IDeactivateable>();

        foreach (var c in comps)
        {
            c.IsDeactivated = deactivate;
        }
    }
}
