/*
 * Contract for components that respond to a single action input.
 */
using UnityEngine;

public interface IActionInputReceiver
{
	void OnAction();
}
