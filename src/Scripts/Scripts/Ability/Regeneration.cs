/*
 * Sets the user's own Health regenerating by regenerationPower per turn end for
 * regenerationDuration turns when the cooldown is zero, then passes the turn and starts the
 * cooldown.
 */
using UnityEngine;

public class Regeneration : Ability,IAbility
{
    [SerializeField]private int regenerationPower;
    [SerializeField]
    private int regenerationDuration;
    public override void UseAbility()
    {
        if (currentAbilityColdown <= 0)
        {
            switch (whoIam)
            {
                case MyType.Player:
                    // No heal happens here; the first one comes from the SwitchTurn call below,
                    // which fires turnEnded at once unless the game ends.
                    Player.Instance.GetComponent<Health>().StartRegeneration(regenerationPower,regenerationDuration);
                    break;
                case MyType.Enemy:
                    EnemyAI.Instance.GetComponent<Health>().StartRegeneration(regenerationPower, regenerationDuration);
                    break;
                default:
                    break;


            }
            TurnManager.Instance.SwitchTurn();
            TurnManager.Instance.CheeckTurn();
        }
        else
        {
            switch (whoIam)
            {
                // The player keeps the turn after this log; the enemy picks another action.
                case MyType.Player:
                    Debug.Log("Regeneration_Ability is on CD");
                    break;
                case MyType.Enemy:
                    EnemyAI.Instance.MadeDecisionAndAct();
                    break;
                default:
                    break;


            }
            return;
        }

        base.UseAbility();
        Debug.Log("Ability Used _ Regeneration");
    }
}
