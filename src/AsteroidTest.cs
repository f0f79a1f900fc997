using UnityEngine;

public class AsteroidTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves diagonally up and to the right in local space at three times the base rate.
        transform.Translate(new Vector3(0.5f, 1, 0) * Time.deltaTime * 3);
    }
}
