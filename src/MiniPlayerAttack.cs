using System.Collections;

public class MiniPlayerAttack : AttackComponent, IActionInputReceiver, ISpecialActionReceiver
{
    public int SpecialManaCost = 20;
    public float SpecialDamageBuff = 1;
    public float SpecialTimeInSeconds = 5;

    private MasterPlayerBase masterPlayer;
    private bool isSpecialRunning;

    public void OnAction()
    {
        currentFormation.Attack();
    }

    /// <summary>
    /// Spends the master's mana on a timed damage buff for this turret. The input repeats every
    /// frame it is held, so a new special is taken only after the last one's buff has ended; with
    /// less mana than the cost nothing is spent.
    /// </summary>
    public void OnSpecialAction()
    {
        if (isSpecialRunning) return;
        if (masterPlayer == null) masterPlayer = GetComponentInParent<MasterPlayerBase>();
        if (masterPlayer.CurrentMana < SpecialManaCost) return;

        masterPlayer.AddMana(-SpecialManaCost);
        StartCoroutine(SpecialCoroutine());
    }

    IEnumerator SpecialCoroutine()
    {
        isSpecialRunning = true;
        yield return StartCoroutine(BuffCoroutine(SpecialTimeInSeconds, SpecialDamageBuff));
        isSpecialRunning = false;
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
