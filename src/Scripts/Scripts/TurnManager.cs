/*
 * Runs the alternating turns and the end of the game. SwitchTurn ends the game if either side is
 * at zero health; otherwise it flips the turn, refreshes the player's buttons and fires turnEnded
 * so cooldowns and effects tick. CheeckTurn then updates the label, toggles the controls cover and
 * starts the enemy's decision on its turn. Abilities call both in that order after acting, so the
 * enemy's ability hands the turn back the same way.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TurnManager : Singleton<TurnManager>
{
    [SerializeField] private TextMeshProUGUI turnText;
    enum Turn {Player, Enemy};
   [SerializeField] private List<Button> playerButtons;
    [Header("Read Only")]
    [SerializeField] private Turn currentTurn;
    [SerializeField] private TextMeshProUGUI endSign;
    [SerializeField] private GameObject endGameCanvas;
    [SerializeField] private float visibilityChangeTime = 1f;
    [SerializeField] private float endscreenDuration = 3f;
    [SerializeField] private float currentFloatValue;
    [SerializeField] private GameObject playerControllsCoverage;
    /// <summary>
    /// Subscribers include each Ability's cooldown and each Health's effects; it fires once per
    /// switch, on both sides' turns.
    /// </summary>
    public System.Action turnEnded;
    // Start is called before the first frame update
    void Start()
    {
        currentTurn = Turn.Player;
        CheeckTurn();
        endGameCanvas.GetComponent<CanvasGroup>().alpha = 0;
        endGameCanvas.SetActive(false);
    }

    public void CheeckTurn()
    {
        switch (currentTurn)
        {
            case Turn.Player:
                turnText.text = "Player Turn";
                playerControllsCoverage.SetActive(false);
                break;
            case Turn.Enemy:
                turnText.text = "Enemy Turn";
                playerControllsCoverage.SetActive(true);
                EnemyAI.Instance.MadeDecisionAndAct();
                break;
            default:
                break;
        }
    }

    public void SwitchTurn()
    {
        // Enemy death is checked first, so if both are at zero the win message shows. On game end
        // the turn is not flipped and turnEnded does not fire.
        if (EnemyAI.Instance.GetComponent<Health>().GetCurrentHealth() <= 0)
        {
            endSign.text = "Congratulations you've defeated Enemy";
            StartCoroutine(EndGame());
            
        }
        else if (Player.Instance.GetComponent<Health>().GetCurrentHealth() <= 0)
        {
            endSign.text = "Woops, you died. Try Again";
            StartCoroutine(EndGame());
        }
        else
        {
            if (currentTurn == Turn.Player)
            {
                currentTurn = Turn.Enemy;

            }
            else
            {
                currentTurn = Turn.Player;
            }
            // Runs before turnEnded, so the buttons show cooldowns from before this turn's
            // decrement.
            Player.Instance.RefreshButtonsInteractability();
            turnEnded?.Invoke();
            

        }

    }

    IEnumerator EndGame()
    {
        endGameCanvas.SetActive(true);
        float elapsedTime = 0;
        while (elapsedTime < visibilityChangeTime)
        {
            elapsedTime +=Time.fixedDeltaTime;
            currentFloatValue = Mathf.Lerp(0, 1, ((elapsedTime) / visibilityChangeTime));
            endGameCanvas.GetComponent<CanvasGroup>().alpha = currentFloatValue;
            yield return null;
        }
        yield return new WaitForSeconds(endscreenDuration);
        // LoadScene completes on a later frame, so the lines below run on the current objects
        // before the reload.
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Debug.Log("SceneLoad");
        endGameCanvas.GetComponent<CanvasGroup>().alpha =0;
        endGameCanvas.SetActive(false);
        RefreshPlayerAndEnemy();
    }

    private void RefreshPlayerAndEnemy()
    {
        Player.Instance.GetComponent<Health>().Refresh();
        EnemyAI.Instance.GetComponent<Health>().Refresh();
    }

    public void RestartLevel()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        RefreshPlayerAndEnemy();
    }
}
