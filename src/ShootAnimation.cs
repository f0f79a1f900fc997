/*
 * Sets the Animator's "Shot" trigger on request, using the Animator fetched in Start.
 */
using UnityEngine;

public class ShootAnimation : MonoBehaviour
{
    private Animator animator;
    /// <summary>
    /// Hashed once here, so each trigger call skips the string lookup.
    /// </summary>
    private int shot = Animator.StringToHash("Shot");

    private void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void PlayShotAnimation()
    {
        animator.SetTrigger(shot);
    }
}
