/*
 * Adds barrierPower shield for barrierDuration turns to the user's own Health when its cooldown is
 * zero, then passes the turn and starts the cooldown.
 */
using UnityEngine;

public class Barrier : Ability,IAbility
{
    [SerializeField]private int barrierPower = 5;
    [SerializeField] private int barrierDuration =2;
   public override void UseAbility()
    {
        if(currentAbilityColdown <= 0){
        switch (whoIam)
        {
            case MyType.Player:
                Player.Instance.GetComponent<Health>().AddBarrier(barrierPower,barrierDuration);
                break;
            case MyType.Enemy:
                EnemyAI.Instance.GetComponent<Health>().AddBarrier(barrierPower,barrierDuration);
                break;
            default:
                break;


        }

                // The turnEnded fired here already counts one barrier turn down, unless the game
                // ends.
                TurnManager.Instance.SwitchTurn();
                TurnManager.Instance.CheeckTurn();

        }
        else
        {
            switch (whoIam)
            {
                case MyType.Player:
                    Debug.Log("Barrier_Ability is on CD");
                    break;
                case MyType.Enemy:
                    // An enemy that picked this while cooling down decides again, so its turn
                    // still ends in an action; the player only gets a log and keeps the turn.
                    EnemyAI.Instance.MadeDecisionAndAct();
                    break;
                default:
                    break;


            }
            return;
        }

        // Set after SwitchTurn has fired turnEnded, so this turn end leaves the new cooldown
        // untouched.
        base.UseAbility(); 
        Debug.Log("Ability Used _ Barrier");
    }
}
