/*
 * Tracks a turn-based cooldown for one ability and records whether its user is the player or the
 * enemy. Start picks the side from the user object and subscribes to TurnManager.turnEnded, so the
 * cooldown counts down once per turn end. Subclasses act first and then call UseAbility here to
 * start the cooldown.
 */
using UnityEngine;

[System.Serializable]
public class Ability: MonoBehaviour
{
    [SerializeField] GameObject user;
    protected enum MyType { Player ,Enemy};
    [SerializeField]  protected int abilityColdown;
    public bool isAbilityOnCD;
    [Header("Read Only")]
    [SerializeField] protected MyType whoIam;
    [SerializeField] protected int currentAbilityColdown;
    private void Start()
    {
        if (user.GetComponent<Player>())
        {
            whoIam = MyType.Player;

        }

        else
        {
            whoIam = MyType.Enemy;

        }

        TurnManager.Instance.turnEnded += DecreaceColdown;

    }
    private void OnDisable()
    {
        TurnManager.Instance.turnEnded -= DecreaceColdown;

    }
    public virtual void UseAbility() 
    {
        currentAbilityColdown = abilityColdown;
        if (abilityColdown > 0)
        {
            isAbilityOnCD = true;
        }
    }

    /// <summary>
    /// With abilityColdown 2, a use sets 2. The next turn ends give 1 and then 0, and only the
    /// third turn end clears isAbilityOnCD.
    /// </summary>
    void DecreaceColdown()
    {
        if (currentAbilityColdown > 0)
        {
            currentAbilityColdown--;
        }
        else { isAbilityOnCD = false; }
    }
    public int GetAbilityColdown()
    {
        return abilityColdown;
    }
    public int GetAbilityCurrentColdown() 
    {
        return currentAbilityColdown;
    }
    public float GetCooldownProgress()
    {
        return (float)currentAbilityColdown/abilityColdown;
    }
}
