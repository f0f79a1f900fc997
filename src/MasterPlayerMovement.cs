/*
 * Turns the input axes into an accumulated velocity and integrates it into a logical Position, not
 * the transform. EnemiesPositionUpdater copies Position onto its own transform. While
 * IsDeactivated is set, input is ignored and Position holds still, but the stored velocity is
 * kept.
 */
using UnityEngine;

public class MasterPlayerMovement : MonoBehaviour, IDeactivateable
{

    [SerializeField]
    private float SpeedMultiplier = 1;

    [SerializeField]
    private float Sensitivity = 1;

    [SerializeField]
    private float MaxSpeed;

    private Vector3 currentSpeed;

    private bool _isDeactivated;

    public bool IsDeactivated
    {
        private get { return _isDeactivated; }
        set { _isDeactivated = value; }
    }

    private Vector3 _position;
    public Vector3 Position
    {
        get { return _position; }
        private set { _position = value; }
    }

	// Use this for initialization
	void Start () {

        this.Position = this.transform.position;

        currentSpeed = new Vector3(0, 0, 0);
	}
	
	// Update is called once per frame
	void Update () {

        UpdateSpeed();

	    if (!this.IsDeactivated)
	    {
	        // Subtracting moves the tracked position opposite to the velocity built up from input.
	        this.Position -= currentSpeed*Time.deltaTime;
	    }
    }

    void UpdateSpeed()
    {
        // Input changes the velocity rather than the position, so a held key keeps accelerating at
        // a per-second rate.
        float dx = Input.GetAxis("Horizontal") * SpeedMultiplier * Time.deltaTime * Sensitivity;
        float dy = Input.GetAxis("Vertical") * SpeedMultiplier * Time.deltaTime * Sensitivity;

        Vector3 delta = new Vector3(dx, dy, 0);

        if (!IsDeactivated)
            currentSpeed += delta;

        // Each axis is capped separately: with MaxSpeed 5, an x speed of 6 becomes 5 and -7
        // becomes -5.
        if (Mathf.Abs(currentSpeed.x) > MaxSpeed)
        {
            currentSpeed.Set(Mathf.Sign(currentSpeed.x)*MaxSpeed, currentSpeed.y, currentSpeed.z);
        }
        
        if (Mathf.Abs(currentSpeed.y) > MaxSpeed)
        {
            currentSpeed.Set(currentSpeed.x, Mathf.Sign(currentSpeed.y) * MaxSpeed, currentSpeed.z);
        }
    }
}
