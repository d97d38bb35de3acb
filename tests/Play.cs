using System.Linq;
using UnityEngine;
using Xunit;

// the engine's world is static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts at the example's main menu and plays typed input, as a player would.
public abstract class Play
{
    /// <summary>
    /// xUnit makes a new instance for every test, so every test starts from a fresh Setup.
    /// </summary>
    protected Play() => Game.Setup();

    protected static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    protected static PlayerStats Stats => Player.GetComponent<PlayerStats>();
    protected static T Of<T>(string name) => GameObject.Find(name).GetComponent<T>();

    // runs the lines and gives the last step's status line
    protected static string Steps(params string[] lines)
    {
        string status = null;
        foreach (string line in lines) status = Game.Step(line);
        return status;
    }

    // places the player at x on the ground, lets a frame pass, then plays the lines
    protected static string At(float x, params string[] lines)
    {
        Place(Player, x);
        return Steps(lines.Prepend("1").ToArray());
    }

    /// <summary>
    /// y 0.5 is the player's standing height on the ground, as the landing checks assert.
    /// </summary>
    protected static void Place(GameObject target, float x, float y = 0.5f) => target.transform.position = new Vector3(x, y);

    // a solid on the ground's layer, as the host would put in a scene
    protected static void Wall(float x, float y, float width, float height)
    {
        // The ground's layer and tag let ground checks treat the wall as solid.
        var wall = new GameObject("Wall") { layer = Game.GroundLayer, tag = "Ground" };
        Place(wall, x, y);
        wall.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
    }

    // through the doors of Level1 and Level2 to the end of Level3, where E wins
    protected static void Win()
    {
        At(7, "E", "1");
        At(13, "E", "1");
        At(8, "E");
    }
}
