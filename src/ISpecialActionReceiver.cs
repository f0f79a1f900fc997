/*
 * Contract for components that respond to a special action input.
 */
using UnityEngine;

public interface ISpecialActionReceiver
{
	void OnSpecialAction();
}
