/*
 * Plays each of the game's jobs through Play's helpers and checks the scene afterwards. Most tests
 * click StartLevel on the menu that Play's constructor sets up. They then feed Steps input lines
 * in which a bare number lets that many frames pass, as At's leading "1" shows. The assertions
 * read the player's transform, its Rigidbody2D velocity and Animator bools, component fields found
 * by name, and the status line that Steps returns. Enemies start with 3 HP: one bonus gives 4, and
 * three damage kills.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each job of the game, played as a player would.
public class JobTests : Play
{
    [Fact]
    public void RunJumpCrouch()
    {
        // Ten frames holding left move the player past x -1, and facing left shows in both
        // m_FacingRight and a mirrored localScale.x of -1.
        Steps("click Menu StartLevel", "Horizontal=-1 10");
        var animator = Player.GetComponent<Animator>();
        Assert.True(Player.transform.position.x < -1);
        Assert.False(Player.GetComponent<CharacterMovement>().m_FacingRight);
        Assert.Equal(-1, Player.transform.localScale.x);

        Steps("Horizontal=0 Jump", "5");
        Assert.True(Player.transform.position.y > 1 && animator.GetBool("isJumping"));
        // The upward speed is sampled mid-air; a second Jump must leave it lower one frame later,
        // so a press in the air adds no lift.
        float rising = Player.GetComponent<Rigidbody2D>().velocity.y;
        Steps("Jump", "1");
        Assert.True(Player.GetComponent<Rigidbody2D>().velocity.y < rising, "no second jump in the air");
        Steps("40");
        Assert.Equal(0.5, Player.transform.position.y, 3);
        Assert.False(animator.GetBool("isJumping"));

        // Crouch with right input sets isCrouching and keeps speed between 1 and 4; once the line
        // no longer names Crouch, isCrouching is false after 30 frames.
        Steps("Crouch Horizontal=1 20");
        Assert.True(animator.GetBool("isCrouching"));
        Assert.InRange(Player.GetComponent<Rigidbody2D>().velocity.x, 1, 4);
        Steps("Horizontal=0 30");
        Assert.False(animator.GetBool("isCrouching"));

        // After TakeDamage, whose stun HealthAndDeath checks, ten frames of right input leave x
        // unchanged to three decimals.
        float x = Player.transform.position.x;
        Stats.TakeDamage(1);
        Steps("Horizontal=1 10");
        Assert.Equal(x, Player.transform.position.x, 3);
    }

    [Fact]
    public void MeleeAttack()
    {
        Steps("click Menu StartLevel", "1");
        var opossum = GameObject.Find("Opossum");
        // Flip turns the player toward the opossum 1.2 units to its left; one frame after Fire1,
        // input is off, x velocity is 0 and the opossum's HP has gone from 3 to 2.
        Place(Player, opossum.transform.position.x + 1.2f);
        Player.GetComponent<CharacterMovement>().Flip();
        Steps("Fire1", "1");
        Assert.True(Player.GetComponent<Animator>().GetBool("isAttacking"));
        Assert.False(Player.GetComponent<CharacterInputMovement>().enabled);
        Assert.Equal(0, Player.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(2, opossum.GetComponent<OpossumMovement>().currHP);

        Steps("20");
        Assert.False(Player.GetComponent<Animator>().GetBool("isAttacking"));
        Assert.True(Player.GetComponent<CharacterInputMovement>().enabled);
    }

    [Fact]
    public void Fireball()
    {
        Steps("click Menu StartLevel", "1");
        var opossum = GameObject.Find("Opossum");
        Place(Player, opossum.transform.position.x + 4);
        Player.GetComponent<CharacterMovement>().Flip();
        // Fire2 with no frame count already puts a leftward Fireball in the scene; though Fire2 is
        // pressed twice, the opossum loses only one HP, and none remains after 15 frames.
        Steps("Fire2");
        Assert.True(GameObject.Find("Fireball").GetComponent<Rigidbody2D>().velocity.x < 0);

        Steps("Fire2", "15");
        Assert.Equal(2, opossum.GetComponent<OpossumMovement>().currHP);
        Assert.Null(GameObject.Find("Fireball"));
    }

    [Fact]
    public void Dash()
    {
        // After 80 frames and five of right input, LeftCtrl dashes at over 15; a second LeftCtrl
        // 15 frames later stays under 10.
        Steps("click Menu StartLevel", "80", "Horizontal=1 5", "LeftCtrl", "1");
        Assert.True(Player.GetComponent<Rigidbody2D>().velocity.x > 15);
        Assert.True(Player.GetComponent<Animator>().GetBool("isDashing"));

        Steps("15", "LeftCtrl", "1");
        Assert.True(Player.GetComponent<Rigidbody2D>().velocity.x < 10, "cooldown");
    }

    [Fact]
    public void GrenadeExplodesOnAMob()
    {
        Steps("click Menu StartLevel", "1");
        var opossum = GameObject.Find("Opossum");
        // Aiming left with LaunchGrenade drops the count from 10 to 9 and turns the player left;
        // 30 frames later the opossum has lost one HP and the grenade is gone.
        At(opossum.transform.position.x + 3);
        Assert.Contains("grenades=9", Steps("mouse=-3,0 LaunchGrenade"));
        Assert.False(Player.GetComponent<CharacterMovement>().m_FacingRight);
        Assert.NotNull(GameObject.Find("Grenade"));

        Steps("30");
        Assert.Equal(2, opossum.GetComponent<OpossumMovement>().currHP);
        Assert.Null(GameObject.Find("Grenade"));
    }

    [Fact]
    public void BuyAGrenade()
    {
        // With no cherries or gems the button leaves 10 grenades; a 25-frame walk collects one of
        // each, and the next click spends both for an 11th.
        Assert.Contains("cherries=0 gems=0 grenades=10", Steps("click Menu StartLevel", "1", "click Player AddGrenadeButton"));
        Assert.Contains("cherries=1 gems=1 grenades=10", Steps("Horizontal=1 25", "Horizontal=0 1"));
        Assert.Contains("cherries=0 gems=0 grenades=11", Steps("click Player AddGrenadeButton"));
    }

    [Fact]
    public void PickUps()
    {
        Steps("click Menu StartLevel", "1");
        Stats.TakeDamage(1);
        float y = GameObject.Find("Gem").transform.position.y;
        Steps("30");
        Assert.NotEqual(y, GameObject.Find("Gem").transform.position.y);

        // A 35-frame walk right collects cherry, gem and heart, and the heart refills the hit
        // taken above, 2 back to 3.
        Assert.Contains("hearts=3/3 cherries=1 gems=1", Steps("Horizontal=1 35", "Horizontal=0 1"));
        Assert.Equal(3, Stats.health);
        Assert.Null(GameObject.Find("Cherry"));
        Assert.Null(GameObject.Find("Gem"));
        Assert.Null(GameObject.Find("Heart"));
    }

    [Fact]
    public void HealthAndDeath()
    {
        Steps("click Menu StartLevel", "1");
        // The first hit takes a heart and stuns; hits one and two frames later change nothing, and
        // one 50 frames after that goes from 2/3 to 1/3.
        Stats.TakeDamage(1);
        Assert.Contains("hearts=2/3", Steps("1"));
        Assert.True(Stats.isStunned);
        Stats.TakeDamage(1);
        Assert.Contains("hearts=2/3", Steps("1"));
        Stats.TakeDamage(1);
        Assert.Contains("hearts=2/3", Steps("50"));
        Stats.TakeDamage(1);
        Assert.Contains("hearts=1/3", Steps("1"));

        // After the wait and walk, hearts read 3/3 again and the player is back between x 0 and 8
        // at ground height.
        Steps("50", "Horizontal=1 70", "Horizontal=0 40");
        Assert.Contains("hearts=3/3", Steps("1"));
        Assert.InRange(Player.transform.position.x, 0, 8);
        Assert.Equal(0.5, Player.transform.position.y, 3);
    }

    [Fact]
    public void Opossum()
    {
        Steps("click Menu StartLevel", "1");
        var opossum = GameObject.Find("Opossum");
        // min starts at 0 and max at -20, outside the patrol on each side, so the first samples
        // replace them; the bounds come out near -11 and -7.
        float min = 0, max = -20;
        for (int i = 0; i < 300; i++)
        {
            Steps("1");
            min = System.Math.Min(min, opossum.transform.position.x);
            max = System.Math.Max(max, opossum.transform.position.x);
        }
        Assert.InRange(min, -11.2f, -10.5f);
        Assert.InRange(max, -7.5f, -6.8f);

        At(opossum.transform.position.x - 0.2f);
        Assert.Equal(2, Stats.health);

        // A hit tints the sprite to green 0.5; a frame later the opossum moves right, away from
        // the player, and 55 frames restore white.
        opossum.SendMessage("TakeDamage", 1);
        Assert.Equal(0.5f, opossum.GetComponent<SpriteRenderer>().color.g);
        Steps("1");
        Assert.True(opossum.GetComponent<Rigidbody2D>().velocity.x > 0, "knocked back from the player");
        Steps("55");
        Assert.Equal(Color.white, opossum.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void Frog()
    {
        Steps("click Menu StartLevel", "1");
        var frog = GameObject.Find("Frog");
        bool croaked = false;
        float min = 0, max = -20, top = 0;
        for (int i = 0; i < 800; i++)
        {
            Steps("1");
            croaked |= frog.GetComponent<Animator>().GetBool("isCroaking");
            min = System.Math.Min(min, frog.transform.position.x);
            max = System.Math.Max(max, frog.transform.position.x);
            top = System.Math.Max(top, frog.transform.position.y);
        }
        Assert.True(croaked);
        Assert.True(top > 1);
        Assert.InRange(min, -19, -17);
        Assert.InRange(max, -15, -13);

        Place(Player, frog.transform.position.x - 0.2f, frog.transform.position.y);
        Steps("1");
        Assert.Equal(2, Stats.health);

        // Damage of 1 then 2 uses up the frog's 3 HP; within 10 frames it pays 5 cherries, and 15
        // frames later it is removed.
        frog.SendMessage("TakeDamage", 1);
        Assert.Equal(0.5f, frog.GetComponent<SpriteRenderer>().color.g);
        frog.SendMessage("TakeDamage", 2);
        Assert.Contains("cherries=5", Steps("10"));
        Steps("15");
        Assert.Null(GameObject.Find("Frog"));
    }

    [Fact]
    public void StrongerEnemiesEachRound()
    {
        Steps("click Menu StartLevel", "1");
        var gameManager = GameObject.Find("GameManager");
        // One win gives bonuses (1, 0), so after reloading both enemies have 3 + 1 = 4 HP; a
        // second win gives (2, 1), and the opossum's damage becomes 2.
        Win();
        Steps("1", "E");
        var stats = gameManager.GetComponent<IncreaseMobStats>();
        Assert.Equal((1, 0), (stats.bonusHP, stats.bonusDamage));
        Steps("click Continue LoadLevel Level1", "1");
        Assert.Equal(4, Of<OpossumMovement>("Opossum").currHP);
        Assert.Equal(4, Of<FrogMovement>("Frog").currHP);

        Win();
        Assert.Equal((2, 1), (stats.bonusHP, stats.bonusDamage));
        Steps("click Continue LoadLevel Level1", "1");
        Assert.Equal(2, Of<OpossumMovement>("Opossum").damage);
        Assert.Same(gameManager, GameObject.Find("GameManager"));
    }

    [Fact]
    public void Doors()
    {
        Steps("click Menu StartLevel", "1");
        // In the frame of E the status already names Level2 with x still 7; a frame later the
        // player stands at the checkpoint (0, 0.5).
        Assert.StartsWith("Level2 player=(7.00", At(7, "E"));
        Assert.StartsWith("Level2 player=(0.00, 0.50)", Steps("1"));
        Assert.Equal(new Vector2(0, 0.5f), Stats.checkPoint);
        Assert.NotEqual("creepy", Player.GetComponent<ChangeBackgroundSound>().backgroundSound.clip.name);

        Assert.StartsWith("Level3", At(13, "E"));
        Assert.Equal("creepy", Player.GetComponent<ChangeBackgroundSound>().backgroundSound.clip.name);
    }

    [Fact]
    public void SpawnInALevel()
    {
        Steps("click Menu StartLevel", "1");
        var player = Player;
        var gameManager = GameObject.Find("GameManager");
        // Player and GameManager pass the door as the same objects; once both are destroyed,
        // nothing in Level2 replaces them.
        At(7, "E", "1");
        Assert.Same(player, Player);
        Assert.Same(gameManager, GameObject.Find("GameManager"));
        Object.Destroy(player);
        Object.Destroy(gameManager);
        Steps("1");
        Assert.Null(Player);
        Assert.Null(GameObject.Find("GameManager"));
    }

    [Fact]
    public void MainMenu()
    {
        Assert.Equal("Level1", Steps("click Menu StartLevel"));
        Game.Setup();
        // ShowControls swaps Play and Quit for ControlsPanel, and HideControls swaps Back for
        // Controls; over 110 frames the title toggles and the camera moves right.
        Steps("click Menu ShowControls");
        Assert.Null(GameObject.Find("Play"));
        Assert.Null(GameObject.Find("Quit"));
        Assert.NotNull(GameObject.Find("ControlsPanel"));
        Steps("click Menu HideControls");
        Assert.Null(GameObject.Find("Back"));
        Assert.NotNull(GameObject.Find("Controls"));

        float x = GameObject.Find("Main Camera").transform.position.x;
        bool shown = Of<Text>("Title").enabled;
        Steps("110");
        Assert.NotEqual(shown, Of<Text>("Title").enabled);
        Assert.True(GameObject.Find("Main Camera").transform.position.x > x);

        Steps("click Menu QuitGame");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void WinningAndAfter()
    {
        Steps("click Menu StartLevel", "1");
        // A win shows Continue, stops input and music and sets timeScale to 0; Continue restores
        // all three at Level1's start with the happy clip.
        Win();
        Assert.NotNull(GameObject.Find("Continue"));
        Assert.False(Player.GetComponent<CharacterInputMovement>().enabled);
        Assert.False(Player.GetComponent<ChangeBackgroundSound>().backgroundSound.isPlaying);
        Assert.Equal(0, Time.timeScale);

        Assert.StartsWith("Level1 player=(0.00, 0.50)", Steps("click Continue LoadLevel Level1", "1"));
        Assert.True(Player.GetComponent<CharacterInputMovement>().enabled);
        var music = Player.GetComponent<ChangeBackgroundSound>().backgroundSound;
        Assert.True(music.isPlaying && music.clip.name == "happy");
        Assert.Equal(1, Time.timeScale);

        Win();
        // Finish returns to the main menu without GameManager or player and with timeScale back at
        // 1.
        Assert.Equal("MainMenu", Steps("click Finish FinishGameFunction"));
        Assert.Null(GameObject.Find("GameManager"));
        Assert.Null(Player);
        Assert.Equal(1, Time.timeScale);

        Steps("click Menu StartLevel", "1");
        Win();
        Assert.Equal("MainMenu", Steps("click MainMenuButton LoadLevel MainMenu"));
        Assert.Null(Player);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SceneKeys()
    {
        // P loads MemoryLeak and Space returns; L reloads it with a new SceneChanger, and P from
        // there starts Level1.
        Assert.Equal("MemoryLeak", Steps("P"));
        Assert.Equal("MainMenu", Steps("Space"));
        var changer = Steps("P") == "MemoryLeak" ? GameObject.Find("SceneChanger") : null;
        Assert.Equal("MemoryLeak", Steps("L"));
        Assert.NotSame(changer, GameObject.Find("SceneChanger"));
        Assert.StartsWith("Level1", Steps("P"));
    }

    [Fact]
    public void Cameras()
    {
        Steps("click Menu StartLevel", "1");
        var camera = GameObject.Find("Main Camera").transform;
        // In Level1 the camera matches the player's x within a frame, but it stops at -14 when the
        // player is at -19.
        At(-3);
        Assert.Equal(-3, camera.position.x, 3);
        At(-19);
        Assert.Equal(-14, camera.position.x, 3);

        // In Level2 the camera has only begun to move after a frame, and after 300 frames it
        // settles between 6.2 and 6.7 at z -10.
        At(7, "E", "1");
        camera = GameObject.Find("Main Camera").transform;
        At(6);
        Assert.InRange(camera.position.x, 0.01f, 1);
        Steps("300");
        Assert.InRange(camera.position.x, 6.2f, 6.7f);
        Assert.Equal(-10, camera.position.z, 1);
    }

    [Fact]
    public void Music()
    {
        Steps("click Menu StartLevel", "1");
        var change = Player.GetComponent<ChangeBackgroundSound>();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Level3");
        Steps("1", "1");
        Assert.Equal("creepy", change.backgroundSound.clip.name);
        change.PauseBackgroundSound();
        Assert.False(change.backgroundSound.isPlaying);
        change.ResumeBackgroundSound();
        Assert.True(change.backgroundSound.isPlaying);
        // After StopBackgroundMusic, Resume no longer plays; only StartBackgroundMusic does.
        change.StopBackgroundMusic();
        change.ResumeBackgroundSound();
        Assert.False(change.backgroundSound.isPlaying);
        change.StartBackgroundMusic();
        Assert.True(change.backgroundSound.isPlaying);
    }

    [Fact]
    public void BarrierCranks()
    {
        Steps("click Menu StartLevel", "1");
        // In Level2, E at x 0, 3 and 5 turns Crank3 on, but the Barrier stays until E at x 7;
        // after that a walk from 9 gets past x 11.
        At(7, "E", "1", "E");
        Assert.False(Of<TurnCrankOn>("Crank3").isCrankOn);
        At(3, "E");
        At(5, "E");
        Assert.True(Of<TurnCrankOn>("Crank3").isCrankOn);
        Assert.NotNull(GameObject.Find("Barrier"));
        At(7, "E", "1");
        Assert.Null(GameObject.Find("Barrier"));
        Assert.StartsWith("Level2 player=(11", At(9, "Horizontal=1 15"));
    }
}
