using UnityEngine;

public class BackgroundManager : MonoBehaviour
{
    [SerializeField]
    private MasterPlayerMovement player;

    private Material material;

    // Start is called before the first frame update
    void Start()
    {
        var meshRenderer = GetComponent<MeshRenderer>();
        material = meshRenderer.material;
    }

    // Update is called once per frame
    void Update()
    {
        // Scrolls the texture at one tenth of the player's position, divided by the quad's scale.
        var x = player.Position.x * 0.1f / transform.localScale.x;
        // Uses scale z for the texture's vertical axis.
        var y = player.Position.y * 0.1f / transform.localScale.z;
        material.SetTextureOffset("_MainTex", new Vector2(x, y));
    }
}
