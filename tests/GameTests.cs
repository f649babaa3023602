/*
 * xUnit tests that drive the game frame by frame. Each test gets a fresh instance, so the
 * constructor rebuilds scene "game" through Program.BuildGame, runs one frame and keeps the
 * GameManager. Play feeds PlayerLoop.Frame one keyed frame followed by keyless ones, and the
 * helpers read positions and counts back from the tagged objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    GameManager gm;

    public GameTests()
    {
        SceneManager.builders["game"] = Program.BuildGame;
        Application.LoadLevel("game");
        Play(0.1f);
        gm = GameObject.FindObjectsOfType<GameManager>()[0];
    }

    static void Play(float seconds, KeyCode key = KeyCode.None)
    {
        // The key is held only in this first frame. The loop starts t at 0.15 so that float drift
        // cannot add a frame: Play(0.5) runs 5 frames, and Play(3) runs 30.
        PlayerLoop.Frame(0.1f, key);
        for (float t = 0.15f; t < seconds; t += 0.1f)
        {
            PlayerLoop.Frame(0.1f, KeyCode.None);
        }
    }

    static GameObject[] Tagged(string tag)
    {
        return GameObject.FindGameObjectsWithTag(tag);
    }

    static Vector3 Bartender()
    {
        return Tagged("Player")[0].transform.position;
    }

    static float Cliente()
    {
        // First throws if no customer sits at exactly y 1.
        return Tagged("destCliente").First(c => c.transform.position.y == 1).transform.position.x;
    }

    int Lives()
    {
        return new[] { gm.vida1, gm.vida2, gm.vida3, gm.vida4 }.Count(v => v.activeSelf);
    }

    [Fact]
    public void ArrowsStepBetweenStandPointsAndWrap()
    {
        Play(0.1f, KeyCode.DownArrow);
        Assert.Equal(2, Bartender().y);
        Play(0.1f, KeyCode.UpArrow);
        // From bar 2, two presses of up pass bar 1 and wrap to bar 4, and down from bar 4 wraps to
        // bar 1.
        Play(0.1f, KeyCode.UpArrow);
        Assert.Equal(4, Bartender().y);
        Play(0.1f, KeyCode.DownArrow);
        Assert.Equal(1, Bartender().y);
    }

    [Fact]
    public void SpaceSlidesABeerFromTheBartender()
    {
        Play(0.1f, KeyCode.Space);
        Assert.Equal(Bartender().x, Tagged("destBeer")[0].transform.position.x);
        Play(0.5f);
        // After 0.5 s at 8 units per second, the beer is 4 units lower in x. The 3 is the decimal
        // precision.
        Assert.Equal(Bartender().x - 8 * 0.5f, Tagged("destBeer")[0].transform.position.x, 3);
    }

    [Fact]
    public void ServedCustomerWalksBackDrinksAndReturnsAGlass()
    {
        Play(3);
        Play(0.6f, KeyCode.Space);
        Assert.Empty(Tagged("destBeer"));
        float served = Cliente();
        Play(1.9f);
        // Bar 1's customer moves at 1 unit per second, so after 1.9 s its x is 1.9 lower.
        Assert.Equal(served - 1.9f, Cliente(), 3);
        Play(0.5f, KeyCode.Space);
        float drinking = Cliente();
        Play(1.2f);
        Assert.Equal(drinking, Cliente());
        Assert.Equal(2, Lives());
        Play(0.4f);
        Assert.Equal(Cliente(), Tagged("destGlass")[0].transform.position.x);
    }

    [Fact]
    public void DeadZonesScoreCaughtGlassesAndChargeBrokenOnes()
    {
        Play(0.1f, KeyCode.Space);
        // Only the first frame of this 3-second Play holds the key, so it moves down just one bar.
        // Beers go out on bars 1, 2 and 3.
        Play(3, KeyCode.DownArrow);
        Play(0.1f, KeyCode.Space);
        Play(0.1f, KeyCode.DownArrow);
        Play(0.1f, KeyCode.Space);
        Play(6.5f);
        Assert.Equal("Score: 2", gm.puntuacion.text);
        Assert.Equal(2, Lives());
    }

    [Fact]
    public void PushingEveryCustomerOutWins()
    {
        // Each Play holds its key for a single frame, so this sequence serves bars 1 to 4 in turn.
        foreach (KeyCode key in new[] { KeyCode.Space, KeyCode.DownArrow, KeyCode.Space, KeyCode.DownArrow, KeyCode.Space, KeyCode.DownArrow, KeyCode.Space })
        {
            Play(0.1f, key);
        }
        Play(5);
        Assert.True(gm.boton.activeSelf);
        Assert.Equal("You win!", gm.textoVic.text);
        Assert.Equal(" ", gm.textoDerr.text);
    }

    [Fact]
    public void LosingTheLastLifeEndsTheGame()
    {
        Play(11.5f);
        Assert.Equal(0, gm.vidas);
        Assert.Single(Tagged("destCliente"));
        Assert.Equal(" ", gm.textoVic.text);
        Assert.Equal("Game over", gm.textoDerr.text);
        Play(2);
        Assert.Empty(Tagged("destCliente"));
        Assert.Equal(0, gm.vidas);
    }

    [Fact]
    public void ResetGameLoadsAFreshScene()
    {
        Play(0.1f, KeyCode.Space);
        Play(3);
        gm.resetGame();
        Play(0.1f);
        // The manager is looked up again, because the one to check is whichever is in the scene
        // after the reset.
        gm = GameObject.FindObjectsOfType<GameManager>()[0];
        Assert.Equal("Score: 0", gm.puntuacion.text);
        Assert.Equal(3, Lives());
        Assert.Equal(4, Tagged("destCliente").Length);
        Assert.False(gm.boton.activeSelf);
    }
}
