/*
 * Zooms an orthographic camera with the mouse wheel. Scrolling moves the target size desDistance
 * between minDistance and maxDistance, and each frame distance moves toward that target at
 * scrollSpeed units per second.
 */
using UnityEngine;

public class ZoomCamera : MonoBehaviour {

    [SerializeField]
    private float minDistance = 3;

    [SerializeField]
    private float maxDistance = 10;

    [SerializeField]
    private float scrollSpeed = 10;

    [SerializeField]
    private float distance;

    [SerializeField]
    private float desDistance;

    private Camera cam;

	// Use this for initialization
	void Start () {

        cam = GetComponent<Camera>();
        distance = cam.orthographicSize;
        desDistance = distance;

	}
	
	// Update is called once per frame
	void Update () {

        // Scrolling up lowers the target size, which zooms in.
        desDistance -= Input.mouseScrollDelta.y;

        if (desDistance < minDistance)
        {
            desDistance = minDistance;
        }

        if (desDistance > maxDistance)
        {
            desDistance = maxDistance;
        }

        UpdateSizeValue(desDistance);

        cam.orthographicSize = distance;
	}

    void UpdateSizeValue(float target)
    {
         if (target != distance)
         {
             float deltaDis = scrollSpeed * Time.deltaTime;
             bool bigger = target > distance;
             // Steps toward the target and snaps if the step overshoots: from 7.5 toward 8 with
             // speed 10 and deltaTime 0.1, the step reaches 8.5, which is set back to 8.
             distance -= bigger ? -deltaDis : deltaDis;
             if ((bigger && target < distance) || (!bigger && target > distance))
             {
                 distance = target;
             }
             cam.orthographicSize = distance;

         }
     }
}
