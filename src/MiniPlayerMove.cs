/*
 * Turns the pivot about the z axis from move input and reports its resulting rotation to Rotation
 * subscribers.
 */
using UnityEngine;

public class MiniPlayerMove : MonoBehaviour, IMoveInputReceiver
{
    [SerializeField]
    private float RotationMaxSpeed = 300f;
    public float RotationMaxSpeedMultiplier = 1f;

    [SerializeField]
    private GameObject Pivot;

    public delegate void RotationEventHandler(Quaternion currentRotation);
    public event RotationEventHandler Rotation;

    void Start()
    {
        ObjectUtils.CheckIfNull(Pivot, "pivot", this);
    }

    public void OnMove(float speed)
    {
        // Scaled per second: speed 1, deltaTime 0.02, multiplier 1 and maximum 300 give -6 degrees
        // this frame.
        float zRotateSpeed = -speed * Time.deltaTime * RotationMaxSpeedMultiplier * RotationMaxSpeed;
        
        Pivot.transform.Rotate(new Vector3(0, 0, zRotateSpeed));
        if (Rotation != null)
        {
            Rotation(Pivot.transform.rotation);
        }
    }
}
