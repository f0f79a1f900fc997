using UnityEngine;

public class MasterPlayerHangarRotator : MonoBehaviour {

    [SerializeField]
    private float RotationSpeed = 5;

    private MiniPlayersManager manager;

	// Use this for initialization
	void Start ()
	{
	    this.manager = this.GetComponentInParent<MiniPlayersManager>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	    // Rotates only while a mini-player operation is running.
	    if (manager.IsOperationOngoing)
	    {
	        this.transform.Rotate(Vector3.forward, RotationSpeed*Time.deltaTime);
	    }
	}
}
