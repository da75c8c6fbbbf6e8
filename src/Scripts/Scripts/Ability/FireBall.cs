/*
 * Hits the opposing Health with fireballDamage at once and sets it burning for burnDuration turns,
 * then passes the turn and starts the cooldown.
 */
using UnityEngine;

public class FireBall : Ability,IAbility
{
    [SerializeField]private int fireballDamage;
    [SerializeField]
    private int burnDuration;
    public override void UseAbility()
    {
        if (currentAbilityColdown <= 0)
        {
            switch (whoIam)
            {
                case MyType.Player:
                    // StartBurn replaces any running burn duration rather than adding to it.
                    EnemyAI.Instance.GetComponent<Health>().StartBurn(fireballDamage,burnDuration);
                    break;
                case MyType.Enemy:
                    Player.Instance.GetComponent<Health>().StartBurn(fireballDamage, burnDuration);
                    break;
                default:
                    break;


            }
            // Unless the game ends, this fires turnEnded at once, so the first burn tick lands
            // right away.
            TurnManager.Instance.SwitchTurn();
            TurnManager.Instance.CheeckTurn();
        }
        else
        {
            switch (whoIam)
            {
                // The player only gets a log and keeps the turn; the enemy starts a new decision
                // instead.
                case MyType.Player:
                    Debug.Log("FireBall_Ability is on CD");
                    break;
                case MyType.Enemy:
                    EnemyAI.Instance.MadeDecisionAndAct();
                    break;
                default:
                    break;


            }
            return;
        }

        // Ordered after SwitchTurn, so the cooldown starts counting from the next turn end.
        base.UseAbility();
        Debug.Log("Ability Used _ FireBall");
    }
}
