/*
 * Drives the enemy turn. A coroutine shows a thinking notification and picks a random listed
 * ability whose isAbilityOnCD is false. It then waits for the notification to show and fade, and
 * calls that ability's UseAbility, which passes the turn back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class EnemyAI : Singleton<EnemyAI>
{
    [SerializeField] private GameObject abilities = null;
    [SerializeField] private NotificationsCanvasUI thinkUI;
    [SerializeField] private float canvasShownDuration = 1;
    [SerializeField] private TextMeshProUGUI NotificationText;
    [SerializeField] private List<Ability> listedAbilities;
    private int randomvalue;
    public void MadeDecisionAndAct()
    {
        StartCoroutine( EnemyAction());

    }

    private IEnumerator EnemyAction()
    {
        
        // Defers the rest to the next frame, so the caller that started this coroutine returns
        // first.
        yield return 0;
        RandomizeAction();
        NotificationText.text = "EnemyThinking";
        ShowNotificationCanvas();
        do
        {
            RandomizeAction();

        } while ( listedAbilities[randomvalue].isAbilityOnCD);


        yield return new WaitForSeconds(canvasShownDuration);
        HideNotificationCanvas();
        yield return new WaitForSeconds(thinkUI.GetVisibilityChangeTime());
        listedAbilities[randomvalue].UseAbility();
    }

    private void RandomizeAction()
    {
        // The integer Range excludes the max, so with 5 abilities randomvalue is 0 to 4.
        randomvalue = UnityEngine.Random.Range(0, listedAbilities.Count);
    }
    private void ShowNotificationCanvas()
    {
        thinkUI.Show();


    }

    private void HideNotificationCanvas()
    {
        thinkUI.Hide();



    }
}
