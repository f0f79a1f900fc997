using UnityEngine;

public class Enemytest : MonoBehaviour
{
    public bool val;

    // Update is called once per frame
    void Update()
    {
        // Moves one unit per second along local Y, upward when val is set and downward otherwise.
        transform.Translate(new Vector3(0, val? Time.deltaTime: - Time.deltaTime, 0));
    }
}
