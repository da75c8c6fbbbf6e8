/*
 * Keeps the player's ability buttons in step with cooldowns. For each ability by index it records
 * the cooldowns, shows the remaining turns and a fill, and locks the button while turns remain;
 * TurnManager calls it on each turn switch.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Player : Singleton<Player>
{
    [SerializeField] private List<Button> actionsButtons;
    [SerializeField] private List<Image> abilitiesCDsImages;
    [SerializeField] private List<Ability> abilities;
    [SerializeField] private List<TextMeshProUGUI> CDsTexts;
    [Header("ReadOnly")][SerializeField] private List<int> initialCDsValues;
    [SerializeField] private List<int> CDsValues;

    private void Start()
    {
        RefreshButtonsInteractability();
    }

    public void RefreshButtonsInteractability()
    {
        // Index i is used in every list, so the buttons, images, texts and both int lists must
        // each hold at least abilities.Count entries in the same order.
        for (int i = 0; i < abilities.Count; i++)
        {
            float initialColdown = abilities[i].GetAbilityColdown();
            initialCDsValues[i] = (int)initialColdown;
            float AbilityValue = abilities[i].GetAbilityCurrentColdown();
            CDsValues[i] = (int)AbilityValue;
            CDsTexts[i].text = AbilityValue.ToString();
            if (AbilityValue == 0)
            {
                CDsTexts[i].text = " ";

            }

            if (AbilityValue > 0)
            {
                actionsButtons[i].interactable = false;
                // Floats keep the fraction: 2 turns left of 3 gives a fill of about 0.67.
                abilitiesCDsImages[i].fillAmount = AbilityValue / initialColdown;
            }
            else
            {
                actionsButtons[i].interactable = true;
                abilitiesCDsImages[i].fillAmount = 0;
            }


        }

    }
}
