using System.Collections;

public class MiniPlayerAttack : AttackComponent, IActionInputReceiver
{
    public void OnAction()
    {
        currentFormation.Attack();
    }

    public void AddDamageBuff(float timeInSeconds, float multiplier)
    {
        StartCoroutine(BuffCoroutine(timeInSeconds, multiplier));
    }

    /// <summary>
    /// Buffs add up. Two overlapping buffs of 0.5 add 1.0 while both run, and each removes only its
    /// own share when it ends.
    /// </summary>
    IEnumerator BuffCoroutine(float time, float multiplier)
    {
        DamageMultiplier += multiplier;

        yield return new UnityEngine.WaitForSeconds(time);

        DamageMultiplier -= multiplier;
    }
}
