/*
 * Contract for components that are driven by a movement speed input.
 */
using UnityEngine;

public interface IMoveInputReceiver
{
    void OnMove(float speed);
}
