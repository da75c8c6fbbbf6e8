/*
 * Skips the acting side's turn: it only logs which side waited, then switches and checks the turn,
 * with no cooldown.
 */
using UnityEngine;

public class Wait : Ability,IAbility
{

    public override void UseAbility()
    {
        switch (whoIam)
        {
            case MyType.Player:
                Debug.Log("You skipped turn");
                break;
            case MyType.Enemy:
                Debug.Log("Enemy skipped turn");
                break;
            default:
                break;

        }
        // Still fires turnEnded, so effects and cooldowns tick.
        TurnManager.Instance.SwitchTurn();
        TurnManager.Instance.CheeckTurn();
        Debug.Log("Ability Used _ Wait");

    }
}
