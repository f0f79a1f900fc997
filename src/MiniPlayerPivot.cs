/*
 * Slides the child MiniPlayerBase along its local y axis between the hangar radius and the ship
 * radius, as coroutines the caller must start. Hide deactivates every IDeactivateable child first
 * and then moves inward; Show moves outward and reactivates them only on arrival. The parent
 * MiniPlayersHangar is looked up lazily inside either coroutine, so IsHidden and IsReady need one
 * of them to have run first.
 */
using System.Collections;
using UnityEngine;

public class MiniPlayerPivot : MonoBehaviour
{
    MiniPlayersHangar hangar;
    Transform turretTransform;

    public bool IsHidden => turretTransform.localPosition.y <= hangar.HangarRadius;
    public bool IsReady => turretTransform.localPosition.y >= hangar.ShipRadius;
    float Distance { get => turretTransform.localPosition.y; set { var position = turretTransform.localPosition; turretTransform.localPosition = new Vector3(position.x, value, position.z); } }

	public void Awake()
    {
        turretTransform = GetComponentInChildren(typeof(MiniPlayerBase)).transform;
	}

    public IEnumerator Hide(float hideDuration, System.Action<bool> callback = null) {
        DeactivatePlayer(true);

        if (hangar == null) hangar = GetComponentInParent<MiniPlayersHangar>();

        // Only a ready turret retracts; otherwise the players stay deactivated and the callback is
        // not invoked.
        if (!IsReady)
            yield break;

        if (hideDuration > 0) {
            // A constant speed covers the remaining gap in hideDuration; for example, Distance 5,
            // HangarRadius 1 and a duration of 2 give 2 units per second.
            var speed = (Distance - hangar.HangarRadius) / hideDuration;
                var startTime = Time.time;

            while (startTime + hideDuration > Time.time) {
                Distance -= speed * Time.deltaTime;

                yield return new WaitForEndOfFrame();
            }
        }

        // Snap to just below HangarRadius so that IsHidden holds despite per-frame overshoot or a
        // zero duration.
        Distance = hangar.HangarRadius - 0.1f;
        if (callback != null)
            callback.Invoke(false);
    }

    public IEnumerator Show(float showDuration, System.Action<bool> callback = null) {
        if (hangar == null) hangar = GetComponentInParent<MiniPlayersHangar>();

        if (!IsHidden)
            yield break;

        if (showDuration > 0) {
            var speed = (hangar.ShipRadius - Distance) / showDuration;
            var startTime = Time.time;

            while (startTime + showDuration > Time.time) {
                Distance += speed * Time.deltaTime;

                yield return new WaitForEndOfFrame();
            }
        }


            // Snap to just past ShipRadius so that IsReady holds before the players are
            // reactivated.
            Distance = hangar.ShipRadius + 0.001f;
            DeactivatePlayer(false);
        if (callback != null) callback.Invoke(true);
    }

    public void DeactivatePlayer(bool deactivate) {
        Debug.Log("Deactivate");
        foreach (IDeactivateable player in GetComponentsInChildren(typeof(IDeactivateable))) {
            player.IsDeactivated = deactivate;
        }
    }
}
