/*
 * Extension helpers that log null Unity objects and run an action on a GameObject's components
 * that implement a given interface.
 */
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class ObjectUtils { 

	public static void CheckIfNull(this Object obj, string name, MonoBehaviour context) 
	{
		// Unity's overloaded == also treats destroyed objects as null.
		if (obj == null) {
			Debug.LogError("Component " + name + " in object " + context + " is null!");
		}
	}

	public static void ForeachInterface<T>(this MonoBehaviour obj, Action<T> action) {
		foreach (T inter in obj.GetComponents(typeof(T)).Cast<T>()) {
			action(inter);
		}
	}
}
