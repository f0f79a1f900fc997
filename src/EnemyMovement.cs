using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    [SerializeField]
    private float Speed;
    [SerializeField]
    private float MaxDirectionErrorInDegrees = 10;
    [SerializeField]
    private float MinDistanceFromPlayer = 6;

    public float SpeedMultiplier = 1;

    private float directionError;
    private bool atMinDistance;

    // Start is called before the first frame update
    void Start()
    {
        // Scales speed by a random 0.8 to 1.2 so enemies spread out.
        Speed = (Random.value * 0.4f + 0.8f) * Speed;
        MinDistanceFromPlayer = (Random.value * 0.4f + 0.8f) * MinDistanceFromPlayer;
        var deg = (Random.value * 2f - 1) * MaxDirectionErrorInDegrees;
        // Holds the sine of a random angle within plus or minus MaxDirectionErrorInDegrees and
        // drives sideways drift.
        directionError = Mathf.Sin(Mathf.Deg2Rad * deg);
    }

    // Update is called once per frame
    void Update()
    {
        // The player is at the origin, so the enemy's distance from it is its distance from zero.
        var enemyPosition = transform.position;
        var playerDistance = Vector3.Distance(enemyPosition, Vector3.zero);

        if(playerDistance > MinDistanceFromPlayer)
        {
            // Clamped so the enemy stops at MinDistanceFromPlayer instead of overshooting it.
            var distanceToSubstract = Mathf.Min(playerDistance - MinDistanceFromPlayer, Speed * SpeedMultiplier * Time.deltaTime);
            transform.position = Vector3.MoveTowards(transform.position, Vector3.zero, Mathf.Max(distanceToSubstract, 0));
        }

        // Faces the origin; the -90 lines local up with the direction to the player.
        var angle = Mathf.Atan2(-transform.position.y, -transform.position.x) * Mathf.Rad2Deg - 90;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

        // Sideways drift continues even at minimum distance, so enemies keep circling.
        transform.Translate(Vector3.right * directionError * Time.deltaTime * Speed);
    }
}
