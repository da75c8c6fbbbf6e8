// The host's part, in place of the Unity editor's scene, its event system and its renderer: builds in code the
// scene that Unity would load, passes typed commands on as clicks, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// What the screen shows of one side: its HP text and its status icons, each with its text.
public class Side
{
    public TextMeshProUGUI hPValue;
    /// <summary>
    /// Each of these starts inactive (see MakeSide); Describe prints a status only while its object
    /// is active.
    /// </summary>
    public TextMeshProUGUI regenStatus, shieldStatus, burnStatus;
    /// <summary>
    /// In button order: index 0 is Attack and 5 is Wait, matching the 1-6 commands.
    /// </summary>
    public List<Ability> abilities;
}

/// <summary>
/// Holds the objects that BuildScene wires into the scripts, so that Draw and the tests can read
/// the screen back.
/// </summary>
public class Battle
{
    public TextMeshProUGUI turnText, endSign, notificationText;
    public GameObject endGameCanvas, playerControllsCoverage;
    public CanvasGroup notification;
    public Side player, enemy;
    public List<Button> buttons;
}

public static class Program
{
    /// <summary>
    /// Every object made through MakeObject goes here, so that a rebuild can destroy the previous
    /// scene's objects before making new ones.
    /// </summary>
    private static readonly List<GameObject> scene = new List<GameObject>();
    private static Battle battle;
    /// <summary>
    /// Last text printed. Draw prints only when the screen differs, and null forces the first draw
    /// after a rebuild.
    /// </summary>
    private static string shownScreen;

    public static Battle BuildScene()
    {
        // Destroying a GameObject also destroys its components, and that takes their coroutines
        // out of the engine loop, so an old battle cannot keep running into the new one.
        scene.ForEach(UnityEngine.Object.Destroy);
        scene.Clear();
        shownScreen = null;
        var turnManager = Make<TurnManager>();
        battle = new Battle
        {
            turnText = Make<TextMeshProUGUI>(),
            endSign = Make<TextMeshProUGUI>(),
            endGameCanvas = Make<CanvasGroup>().gameObject,
            playerControllsCoverage = MakeObject(),
            notificationText = Make<TextMeshProUGUI>(),
            notification = Make<CanvasGroup>(),
            buttons = new List<Button>(),
        };
        // Field names must match exactly, spelling included. Set skips a name it cannot find
        // without any error, so a mistyped name leaves that field unset.
        Set(turnManager, "turnText", battle.turnText);
        Set(turnManager, "endSign", battle.endSign);
        Set(turnManager, "endGameCanvas", battle.endGameCanvas);
        Set(turnManager, "playerControllsCoverage", battle.playerControllsCoverage);

        var player = Make<Player>();
        battle.player = MakeSide(player.gameObject);
        var images = new List<Image>();
        var cooldownTexts = new List<TextMeshProUGUI>();
        // One button per player ability, each with its own Image and text on the button's object,
        // so button i, image i and text i all belong to ability i.
        foreach (var ability in battle.player.abilities)
        {
            var button = Make<Button>();
            battle.buttons.Add(button);
            images.Add(button.gameObject.AddComponent<Image>());
            cooldownTexts.Add(button.gameObject.AddComponent<TextMeshProUGUI>());
        }
        Set(player, "actionsButtons", battle.buttons);
        Set(player, "abilitiesCDsImages", images);
        Set(player, "abilities", battle.player.abilities);
        Set(player, "CDsTexts", cooldownTexts);
        // Six zeroed entries, one per ability; they are not filled from the abilities' cooldowns
        // here.
        Set(player, "initialCDsValues", new List<int>(new int[6]));
        Set(player, "CDsValues", new List<int>(new int[6]));

        var enemyAI = Make<EnemyAI>();
        battle.enemy = MakeSide(enemyAI.gameObject);
        // The notification's CanvasGroup object also carries the NotificationsCanvasUI, which gets
        // that same group as ImageToshow. Its alpha is what Draw checks before printing the
        // notification text.
        var thinkUI = battle.notification.gameObject.AddComponent<NotificationsCanvasUI>();
        Set(thinkUI, "ImageToshow", battle.notification);
        Set(enemyAI, "thinkUI", thinkUI);
        Set(enemyAI, "NotificationText", battle.notificationText);
        Set(enemyAI, "listedAbilities", battle.enemy.abilities);

        // The engine stub only records this name as the active scene's. Awake has already run
        // inside AddComponent, before the Set calls above, but Start waits for the first Frame, by
        // which time every field is set.
        SceneManager.LoadScene("Battle");
        return battle;
    }

    // Runs frames until no coroutine is left running, so that the enemy's turn and the end screen play out.
    public static void RunUntilIdle()
    {
        // Capped at 100000 frames, which is 2000 seconds of game time at 0.02 s a frame, so a
        // coroutine that never ends cannot hang the loop; the method then just returns.
        for (var frame = 0; frame < 100000; frame++)
        {
            var running = Engine.Frame();
            // Drawn every frame, not only at the end, so notifications and end screens that show
            // only for a while still get printed.
            Draw();
            if (!running)
            {
                return;
            }
        }
    }

    // Sets a [SerializeField] field by name, as a scene does.
    public static void Set(object target, string field, object value)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        // DeclaredOnly together with the walk up BaseType reaches private fields declared on base
        // classes, which GetField on the derived type alone would miss.
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var found = type.GetField(field, flags);
            if (found != null)
            {
                // A value of the wrong type for the field makes SetValue throw.
                found.SetValue(target, value);
                return;
            }
        }
    }

    public static void Main()
    {
        // Run once so that the Start methods and any opening coroutine finish before the first
        // command is read.
        BuildScene();
        RunUntilIdle();
        // Ends on "q" or at end of input, where ReadLine gives null.
        for (var command = Console.ReadLine(); command != null && command != "q"; command = Console.ReadLine())
        {
            if (command == "r")
            {
                TurnManager.Instance.RestartLevel();
            }
            else if (command.Length == 1 && command[0] >= '1' && command[0] <= '6')
            {
                // Maps '1'..'6' to indexes 0..5; for example "3" gives 2, the Regeneration button.
                Click(command[0] - '1');
            }
            else
            {
                Console.WriteLine("Commands: 1-6 click that ability's button, r restart, q quit");
            }
            RunUntilIdle();
        }
    }

    private static void Click(int index)
    {
        var ability = battle.player.abilities[index];
        // The button's interactable flag acts as the lock: a click on a locked button only prints
        // a message.
        if (battle.buttons[index].interactable)
        {
            ability.UseAbility();
        }
        else
        {
            Console.WriteLine(ability.GetType().Name + " can't be used now");
        }
    }

    private static void Draw()
    {
        // The screen is built as text: the turn line, both sides, one line per button, then the
        // notification while visible and the end sign while its canvas is active.
        var lines = new List<string> { battle.turnText.text, Describe("Player", battle.player), Describe("Enemy", battle.enemy) };
        for (var i = 0; i < battle.buttons.Count; i++)
        {
            var button = battle.buttons[i];
            lines.Add($"  [{i + 1}] {battle.player.abilities[i].GetType().Name} {button.GetComponent<TextMeshProUGUI>().text.Trim()}"
                + (button.interactable ? "" : " (locked)"));
        }
        if (battle.notification.alpha > 0)
        {
            lines.Add(battle.notificationText.text);
        }
        if (battle.endGameCanvas.activeSelf)
        {
            lines.Add(battle.endSign.text);
        }
        var screen = string.Join(Environment.NewLine, lines);
        // Text that matches the last output prints nothing, so running many idle frames does not
        // flood the console.
        if (screen != shownScreen)
        {
            shownScreen = screen;
            Console.WriteLine(screen + Environment.NewLine);
        }
    }

    private static string Describe(string name, Side side)
    {
        // Statuses whose objects are inactive are left out, and the rest follow the HP in this
        // fixed order.
        var statuses = new (string icon, TextMeshProUGUI text)[] { ("Regeneration", side.regenStatus), ("Barrier", side.shieldStatus), ("Burn", side.burnStatus) };
        return $"{name} HP {side.hPValue.text}" + string.Concat(statuses.Where(status => status.text.gameObject.activeSelf)
            .Select(status => $"  {status.icon} {status.text.text}"));
    }

    // A fighter's Health, with its HealthUI and Stats, and its six abilities, all used by that fighter.
    private static Side MakeSide(GameObject fighter)
    {
        // The second argument is each ability's abilityColdown. Extra pairs set named int fields,
        // so FireBall gets fireballDamage 3 and burnDuration 3.
        var side = new Side
        {
            hPValue = Make<TextMeshProUGUI>(),
            regenStatus = Make<TextMeshProUGUI>(),
            shieldStatus = Make<TextMeshProUGUI>(),
            burnStatus = Make<TextMeshProUGUI>(),
            abilities = new List<Ability>
            {
                MakeAbility<Attack>(fighter, 0),
                MakeAbility<FireBall>(fighter, 3, ("fireballDamage", 3), ("burnDuration", 3)),
                MakeAbility<Regeneration>(fighter, 4, ("regenerationPower", 3), ("regenerationDuration", 3)),
                MakeAbility<Barrier>(fighter, 3),
                MakeAbility<Cleance>(fighter, 2),
                MakeAbility<Wait>(fighter, 0),
            },
        };
        var healthBar = fighter.AddComponent<HealthUI>();
        Set(healthBar, "heathBar", Make<Slider>());
        Set(healthBar, "hPValue", side.hPValue);
        Set(healthBar, "regenText", side.regenStatus);
        Set(healthBar, "shieldText", side.shieldStatus);
        Set(healthBar, "burnText", side.burnStatus);
        // Each status object starts hidden, and the same object goes to HealthUI under a
        // capitalised field name. Whatever HealthUI shows or hides is therefore what Describe
        // reads.
        foreach (var (field, status) in new[] { ("RegenStatus", side.regenStatus), ("ShieldStatus", side.shieldStatus), ("BurnStatus", side.burnStatus) })
        {
            status.gameObject.SetActive(false);
            Set(healthBar, field, status.gameObject);
        }
        var health = fighter.AddComponent<Health>();
        Set(health, "myHealthBar", healthBar);
        // Both sides get maxHealth 30, the starting HP text that the tests expect.
        Set(health, "myStats", new Stats { maxHealth = 30 });
        return side;
    }

    private static Ability MakeAbility<T>(GameObject user, int cooldown, params (string field, int value)[] values) where T : Ability, new()
    {
        // Under the engine stub AddComponent already calls Awake, before user and cooldown are set
        // below.
        var ability = user.AddComponent<T>();
        Set(ability, "user", user);
        Set(ability, "abilityColdown", cooldown);
        foreach (var (field, value) in values)
        {
            Set(ability, field, value);
        }
        return ability;
    }

    private static T Make<T>() where T : Component, new()
    {
        return MakeObject().AddComponent<T>();
    }

    private static GameObject MakeObject()
    {
        var gameObject = new GameObject();
        scene.Add(gameObject);
        return gameObject;
    }
}
