/*
 * Checks the rules the jobs rest on that JobTests doesn't reach: a fireball's lifespan, a
 * grenade's fuse and a wall blocking its blast, a killed opossum's reward and delayed removal, and
 * an opossum turning at a wall.
 */
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on and the job tests don't take.
public class RuleTests : Play
{
    [Fact]
    public void FireballIsGoneAfterItsLifeSpan()
    {
        // The fireball is still present after 240 frames and gone 15 frames later, so its lifespan
        // ends in between.
        Steps("click Menu StartLevel", "1", "Fire2", "240");
        Assert.NotNull(GameObject.Find("Fireball"));
        Steps("15");
        Assert.Null(GameObject.Find("Fireball"));
    }

    [Fact]
    public void GrenadeExplodesOnItsTimerAndAWallShieldsTheMobBehindIt()
    {
        Steps("click Menu StartLevel", "1");
        // The wall at x 2.5 stands between the grenade and the opossum placed at 3.5; the
        // explosion starts after frame 145 and leaves the opossum's 3 HP whole.
        Wall(2.5f, 1.5f, 0.2f, 3);
        Steps("mouse=3,0 LaunchGrenade", "145");
        var grenade = GameObject.Find("Grenade");
        Assert.False(grenade.GetComponent<Animator>().GetBool("isExploding"));

        var opossum = GameObject.Find("Opossum");
        Place(opossum, 3.5f);
        Steps("10");
        Assert.True(grenade.GetComponent<Animator>().GetBool("isExploding"));
        Assert.Equal(3, opossum.GetComponent<OpossumMovement>().currHP);
        Steps("20");
        Assert.Null(GameObject.Find("Grenade"));
    }

    [Fact]
    public void KilledOpossumGivesGemsAndIsRemovedAfterItsDeathAnimation()
    {
        Steps("click Menu StartLevel", "1");
        GameObject.Find("Opossum").SendMessage("TakeDamage", 3);
        Assert.Contains("gems=5", Steps("45"));
        Assert.NotNull(GameObject.Find("Opossum"));
        Steps("10");
        Assert.Null(GameObject.Find("Opossum"));
    }

    [Fact]
    public void OpossumTurnsAtAnObstacle()
    {
        Steps("click Menu StartLevel", "1");
        Wall(-11, 0.5f, 1, 1);
        var opossum = GameObject.Find("Opossum");
        Steps("40");
        Assert.True(opossum.GetComponent<Rigidbody2D>().velocity.x > 0, "turned before its bound at -11");
        Assert.InRange(opossum.transform.position.x, -9.6f, -8.5f);
    }
}
