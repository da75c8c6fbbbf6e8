/*
 * Deals attackDamage to the opposing side's Health, chosen by whoIam, then hands the turn over; it
 * neither checks nor starts a cooldown.
 */
using UnityEngine;

public class Attack : Ability,IAbility
{
    [SerializeField]private int attackDamage = 8; 
   public override void UseAbility()
    {
       
        switch (whoIam)
        {
            case MyType.Player:
                EnemyAI.Instance.GetComponent<Health>().HealthInteraction(-attackDamage);
                break;
            case MyType.Enemy:
                Player.Instance.GetComponent<Health>().HealthInteraction(-attackDamage);
                break;
            default:
                break;


        }
        // SwitchTurn flips the turn and fires turnEnded; CheeckTurn then sets up the new turn.
        TurnManager.Instance.SwitchTurn();
        TurnManager.Instance.CheeckTurn();
        Debug.Log("Ability Used _ Attack");
    }
}
