/*
 * Drives the battle through the same scene that the host program builds, clicking abilities
 * directly and reading the HP, turn, status and end-sign texts back. Each test gets a fresh scene
 * from the field initialiser, and the constructor runs frames until idle so that startup
 * coroutines finish first. EnemyUses narrows the enemy to one ability by replacing its list. Play
 * is a click followed by running until no coroutine remains, while a bare Click lets a test check
 * the screen before the enemy's turn runs.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// The scene and its singletons are one per process, so these tests share one class and run one at a time.
public class BattleTests
{
    /// <summary>
    /// Indexes into each side's ability list, in the order MakeSide creates them.
    /// </summary>
    private const int Attack = 0, FireBall = 1, Regeneration = 2, Barrier = 3, Cleance = 4, Wait = 5;

    /// <summary>
    /// Field initialisers run before the constructor body, so the scene exists before RunUntilIdle.
    /// </summary>
    private readonly Battle battle = Program.BuildScene();

    public BattleTests()
    {
        Program.RunUntilIdle();
    }

    private void Click(int ability)
    {
        // Calls UseAbility directly, skipping the interactable check that the host's Click makes.
        battle.player.abilities[ability].UseAbility();
    }

    private void Play(int ability)
    {
        Click(ability);
        Program.RunUntilIdle();
    }

    private void EnemyUses(int ability)
    {
        // Replaces the enemy's list with one of its own abilities, so the tests know which ability
        // the enemy's turn will use.
        Program.Set(EnemyAI.Instance, "listedAbilities", new List<Ability> { battle.enemy.abilities[ability] });
    }

    private static bool Shown(TextMeshProUGUI status)
    {
        return status.gameObject.activeSelf;
    }

    [Fact]
    public void BattleStartsOnPlayersTurnAtFullHealth()
    {
        Assert.Equal("30", battle.player.hPValue.text);
        Assert.Equal("30", battle.enemy.hPValue.text);
        Assert.Equal("Player Turn", battle.turnText.text);
        Assert.False(battle.playerControllsCoverage.activeSelf);
        Assert.False(battle.endGameCanvas.activeSelf);
        Assert.All(battle.buttons, button => Assert.True(button.interactable));
    }

    [Fact]
    public void AttackHitsEnemyAndPassesTheTurn()
    {
        EnemyUses(Wait);
        Click(Attack);
        // 30 - 8 = 22, checked before the enemy's turn has run.
        Assert.Equal("22", battle.enemy.hPValue.text);
        Assert.Equal("Enemy Turn", battle.turnText.text);
        Assert.True(battle.playerControllsCoverage.activeSelf);
        Program.RunUntilIdle();
        Assert.Equal("Player Turn", battle.turnText.text);
        Assert.False(battle.playerControllsCoverage.activeSelf);
    }

    [Fact]
    public void FireBallBurnsForThreeTurnsAndCoolsDown()
    {
        EnemyUses(Wait);
        Click(FireBall);
        Assert.Equal("26", battle.enemy.hPValue.text);
        Assert.True(Shown(battle.enemy.burnStatus));
        Program.RunUntilIdle();
        // While the burn lasts, HP falls by one point per turn: 26, 25, 24, and no more once the
        // status hides.
        Assert.Equal("25", battle.enemy.hPValue.text);
        Assert.False(battle.buttons[FireBall].interactable);
        // After one turn the text reads 3, FireBall's abilityColdown from MakeSide.
        Assert.Equal("3", battle.buttons[FireBall].GetComponent<TextMeshProUGUI>().text);
        Play(Wait);
        Assert.Equal("24", battle.enemy.hPValue.text);
        Assert.False(Shown(battle.enemy.burnStatus));
        Assert.False(battle.buttons[FireBall].interactable);
        Play(Wait);
        Assert.Equal("24", battle.enemy.hPValue.text);
        Assert.True(battle.buttons[FireBall].interactable);
    }

    [Fact]
    public void RegenerationHealsForThreeTurns()
    {
        EnemyUses(Attack);
        Play(Wait);
        // Two enemy Attacks of 8 take the player from 30 to 14.
        Play(Wait);
        Assert.Equal("14", battle.player.hPValue.text);
        EnemyUses(Wait);
        Click(Regeneration);
        // Regeneration adds 3 at each step, 14 to 17 to 20 to 23, and its status hides after the
        // third.
        Assert.Equal("17", battle.player.hPValue.text);
        Assert.True(Shown(battle.player.regenStatus));
        Program.RunUntilIdle();
        Assert.Equal("20", battle.player.hPValue.text);
        Play(Wait);
        Assert.Equal("23", battle.player.hPValue.text);
        Assert.False(Shown(battle.player.regenStatus));
    }

    [Fact]
    public void BarrierTakesDamageFirstAndVaporises()
    {
        EnemyUses(Attack);
        Click(Barrier);
        Assert.True(Shown(battle.player.shieldStatus));
        Program.RunUntilIdle();
        // Of the enemy's 8-point Attack, only 3 reaches HP (30 to 27), and the barrier no longer
        // shows.
        Assert.Equal("27", battle.player.hPValue.text);
        Assert.False(Shown(battle.player.shieldStatus));

        EnemyUses(Barrier);
        Play(Wait);
        Assert.True(Shown(battle.enemy.shieldStatus));
        EnemyUses(Wait);
        Play(Wait);
        Assert.False(Shown(battle.enemy.shieldStatus));
        Play(Attack);
        // With the enemy's barrier gone, a full Attack lands: 30 to 22.
        Assert.Equal("22", battle.enemy.hPValue.text);
    }

    [Fact]
    public void CleanceStopsTheBurn()
    {
        EnemyUses(FireBall);
        Play(Wait);
        Assert.Equal("26", battle.player.hPValue.text);
        Assert.True(Shown(battle.player.burnStatus));
        EnemyUses(Wait);
        Play(Cleance);
        Assert.False(Shown(battle.player.burnStatus));
        Play(Wait);
        // HP stays at 26 over the next turn, so no burn ticks after Cleance.
        Assert.Equal("26", battle.player.hPValue.text);
    }

    [Fact]
    public void WaitPassesTheTurnWithoutDamage()
    {
        EnemyUses(Wait);
        Click(Wait);
        Assert.Equal("Enemy Turn", battle.turnText.text);
        Program.RunUntilIdle();
        Assert.Equal("Player Turn", battle.turnText.text);
        Assert.Equal("30", battle.player.hPValue.text);
        Assert.Equal("30", battle.enemy.hPValue.text);
    }

    [Fact]
    public void EnemyThinksThenUsesAnAbilityNotOnCooldown()
    {
        // One enemy Attack lands each round: 30 to 22 to 14 to 6.
        foreach (var expected in new[] { "22", "14", "6" })
        {
            Click(Wait);
            foreach (var ability in battle.enemy.abilities.Skip(1))
            {
                // Every enemy ability but Attack is put on cooldown each round, so Attack is left
                // as the only choice.
                ability.isAbilityOnCD = true;
            }
            // 30 frames is 0.6 s of stub time, by which point the thinking notification is
            // expected to be fully shown.
            for (var frame = 0; frame < 30; frame++)
            {
                Engine.Frame();
            }
            Assert.Equal(1, battle.notification.alpha);
            Assert.Equal("EnemyThinking", battle.notificationText.text);
            Program.RunUntilIdle();
            Assert.Equal(0, battle.notification.alpha);
            Assert.Equal(expected, battle.player.hPValue.text);
        }
    }

    [Fact]
    public void BattleEndsWhenASideFallsAndStartsAgain()
    {
        EnemyUses(Wait);
        Play(Attack);
        Play(Attack);
        Play(Attack);
        // Three Attacks leave the enemy at 6, and this fourth ends the battle. The end screen is
        // checked before running on.
        Click(Attack);
        Assert.True(battle.endGameCanvas.activeSelf);
        Assert.Equal("Congratulations you've defeated Enemy", battle.endSign.text);
        Program.RunUntilIdle();
        Assert.False(battle.endGameCanvas.activeSelf);
        // After the end screen's coroutines finish, the canvas is hidden again and the enemy is
        // back at 30.
        Assert.Equal("30", battle.enemy.hPValue.text);

        EnemyUses(Attack);
        Play(Attack);
        Play(Attack);
        Play(Attack);
        // The enemy, at 6 after three hits, survives, and its fourth Attack, during this Wait
        // turn, takes the player from 6 past zero.
        Play(Wait);
        Assert.Equal("Woops, you died. Try Again", battle.endSign.text);
        Assert.False(battle.endGameCanvas.activeSelf);
        Assert.Equal("30", battle.player.hPValue.text);
        Assert.Equal("30", battle.enemy.hPValue.text);
    }

    [Fact]
    public void RestartBringsBothSidesBackToFullHealth()
    {
        EnemyUses(Attack);
        Play(Attack);
        // Called mid-battle, with both sides at 22 after one exchange of Attacks.
        TurnManager.Instance.RestartLevel();
        Assert.Equal("30", battle.player.hPValue.text);
        Assert.Equal("30", battle.enemy.hPValue.text);
    }
}
