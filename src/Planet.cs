using UnityEngine;

public class Planet : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spins at 40 degrees per second about Y and 10 degrees per second about Z.
        transform.Rotate(new Vector3(0, Time.deltaTime * 40, Time.deltaTime * 10));
    }
}
