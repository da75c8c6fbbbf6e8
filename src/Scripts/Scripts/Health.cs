/*
 * Holds one fighter's hit points, shield and timed burn and regeneration, and mirrors them on a
 * HealthUI. Abilities change it through its public methods. Each TurnManager.turnEnded ticks burn,
 * regeneration and barrier in that order, and TurnManager reads current health to end the game.
 */
using UnityEngine;


public class Health : MonoBehaviour
{
    [SerializeField] private HealthUI myHealthBar;
    [SerializeField]private Stats myStats;
    [Header("Read Only")]
    [SerializeField] private int myHealth;
    [SerializeField] private int myBarrier;

    public bool weAreBurning;
    /// <summary>
    /// Burn ticks always deal 1; the damage passed to StartBurn is only the first hit.
    /// </summary>
    private int burningdamage = 1;
    private int burningDuration;
    public bool weAreRegenerating;
    private int regenerationValue;
    private int regenerationDuration;
    private int barrierTurns;



    // Start is called before the first frame update
    void Start()
    {
        myHealth = myStats.maxHealth;
        myHealthBar.SetupHealthBar(myHealth);
        TurnManager.Instance.turnEnded += TurnEnded;
    }

    /// <summary>
    /// Resets hit points only; burn, regeneration and barrier state are left as they are.
    /// </summary>
    public void Refresh()
    {
        myHealth = myStats.maxHealth;
        myHealthBar.SetupHealthBar(myHealth);
        
    }

    private void OnDisable()
    {
        TurnManager.Instance.turnEnded -= TurnEnded;
    }


    public void HealthInteraction(int value)
    {
        
        // Damage goes through the barrier first. With barrier 5 and value -8, restBarrier is -3,
        // so the barrier is emptied, loses its turns and icon, and health drops by 3; with value
        // -3 the barrier just falls to 2. Zero and positive values go straight to health.
        if (value < 0)
        {
            int restBarrier = myBarrier + value;
            if (restBarrier < 0)
            {
                myBarrier = 0;
                myHealth = myHealth+restBarrier;
                barrierTurns = 0;
                myHealthBar.TurnOffBarrierIcon();
            }
            else
            {
                myBarrier = myBarrier + value;

            }
        }
        else
        {
            myHealth = myHealth + value;
        }
       


        myHealthBar.SetCurrentHP(myHealth);
    }

    public void StartBurn(int damage,int bDuration)
    {
        HealthInteraction(-damage);
        weAreBurning = true;
        burningDuration = bDuration;
        myHealthBar.TurnOnBurnIcon();
        myHealthBar.UpdateBurnText(burningDuration);
    }

    public void StartRegeneration(int power,int duration)
    {
        weAreRegenerating = true;
        regenerationValue = power;
        regenerationDuration = duration;
        myHealthBar.TurnOnRegenerationIcon();
        myHealthBar.UpdateRegenText(duration);
    }
    public void AddBarrier(int power,int duration)
    {
        // Power stacks with any barrier left, while the duration is replaced.
        myBarrier += power;
        barrierTurns = duration;
        myHealthBar.TurnOnBarrierIcon();
        myHealthBar.UpdateShieldText(duration);

    }

    public void Cleance()
    {
        // Ends burning only; regeneration and the barrier are untouched.
        myHealthBar.TurnOffBurnIcon();
        burningDuration = 0;
        weAreBurning = false;
    }
    void TurnEnded()
    {
        if (weAreBurning)
        {
            Burn();
        }
        if (weAreRegenerating)
        {
            Regenerate();
        }
        BarrierVaporise();
    }

    private void Burn()
    {
        // The counter shown is the value before the decrement. After StartBurn with 2, the next
        // two turn ends deal 1 each, showing 2 and then 1; the third only clears the effect.
        if(burningDuration > 0)
        {
            myHealthBar.UpdateBurnText(burningDuration);
            HealthInteraction(-burningdamage);
            burningDuration--;
        }
        else
        {
            myHealthBar.TurnOffBurnIcon();
            burningDuration= 0;
            weAreBurning = false;
        }
        
        myHealthBar.SetCurrentHP(myHealth);
    }

    private void Regenerate()
    {
        if (regenerationDuration > 0)
        {
            myHealthBar.UpdateRegenText(regenerationDuration);
            regenerationDuration--;
            HealthInteraction(regenerationValue);
        }
        else
        {
            myHealthBar.TurnOffRegenerationIcon();
            regenerationDuration = 0;
            weAreRegenerating = false;
        }
      

        myHealthBar.SetCurrentHP(myHealth);
    }

    private void BarrierVaporise()
    {
        // With duration 2 the shield survives two turn ends and is removed at the third; with no
        // barrier this just keeps it at zero.
        if(barrierTurns > 0)
        {
            myHealthBar.UpdateShieldText(barrierTurns);
            barrierTurns--;
        }
        else
        {
            myHealthBar.TurnOffBarrierIcon();
            myBarrier = 0;
        }
    }

    public int GetCurrentHealth()
    {
        return myHealth;
    }
}
