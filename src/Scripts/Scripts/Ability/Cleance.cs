/*
 * Clears burning from the user's own Health when its cooldown is zero, then passes the turn and
 * starts the cooldown; otherwise it takes the same cooldown branch as the other abilities.
 */
using UnityEngine;

public class Cleance : Ability,IAbility
{
   public override void UseAbility()
    {
        if (currentAbilityColdown <= 0)
        {
            switch (whoIam)
            {
                case MyType.Player:
                    Player.Instance.GetComponent<Health>().Cleance();
                    break;
                case MyType.Enemy:
                    EnemyAI.Instance.GetComponent<Health>().Cleance();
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
                case MyType.Player:
                    Debug.Log("Cleance_Ability is on CD");
                    break;
                case MyType.Enemy:
                    // The enemy retries with a fresh decision; the turn is not switched here.
                    EnemyAI.Instance.MadeDecisionAndAct();
                    break;
                default:
                    break;


            }
            return;
        }

        // Set after the turn switch, so this turn's turnEnded does not count toward the cooldown.
        base.UseAbility();
        Debug.Log("Ability Used _ Cleance");

    }
}
