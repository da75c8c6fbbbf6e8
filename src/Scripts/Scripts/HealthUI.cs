/*
 * Shows one fighter's health on a Slider with a number, plus on/off icons and remaining-turn
 * counters for regeneration, shield and burn; Health calls it after each change.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HealthUI : MonoBehaviour
{
    
    [SerializeField]
    private Slider heathBar;
    [SerializeField] private TextMeshProUGUI hPValue;
    [SerializeField] private GameObject RegenStatus;
    [SerializeField] private GameObject ShieldStatus;
    [SerializeField] private GameObject BurnStatus;

    [SerializeField] private TextMeshProUGUI regenText;
    [SerializeField] private TextMeshProUGUI shieldText;
    [SerializeField] private TextMeshProUGUI burnText;

    public void SetupHealthBar(int maxValue)
    {
        // Max is set before value so the new full value is not clamped to the old max.
        heathBar.maxValue = maxValue;
        heathBar.value = maxValue;
        hPValue.text = heathBar.value.ToString();

    }

    public void SetCurrentHP (int newHealth)
    {
        heathBar.value = newHealth;
        // The number is read back from the Slider, so it shows the clamped value; health at -3
        // shows as the slider's minimum.
        hPValue.text = heathBar.value.ToString();
    }

    public void TurnOnRegenerationIcon()
    {
        // Icons are shown or hidden by activating their GameObjects.
        RegenStatus.SetActive(true);

    }

    public void TurnOffRegenerationIcon()
    {
        RegenStatus.SetActive(false);
    }

    public void TurnOnBarrierIcon()
    {
        ShieldStatus.SetActive(true);
    }

    public void TurnOffBarrierIcon()
    {
        ShieldStatus.SetActive(false);
    }

    public void TurnOnBurnIcon()
    {
        BurnStatus.SetActive(true);
    }

    public void TurnOffBurnIcon()
    {
        BurnStatus.SetActive(false);
    }

    internal void UpdateRegenText(int newregenerationDuration)
    {
        regenText.text = newregenerationDuration.ToString();
    }
    internal void UpdateShieldText(int newShieldDuration)
    {
        shieldText.text = newShieldDuration.ToString();
    }
    internal void UpdateBurnText(int newBurnDuration)
    {
        burnText.text = newBurnDuration.ToString();
    }
}
