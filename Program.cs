/*
 * Runs the bar game as a console program. Main registers BuildGame as the builder of scene "game"
 * and loads it, then turns each input line into 0.1-second PlayerLoop frames and prints the board
 * after each command. Print reads the GameManager and the tagged objects' positions from the scene
 * and draws one 10-column row per bar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Print draws the tags in this order, so a later tag wins a shared cell. Each index also picks
    /// its letter from "CBGP".
    /// </summary>
    static readonly string[] Tags = { "destCliente", "destBeer", "destGlass", "Player" };

    public static void Main()
    {
        SceneManager.builders["game"] = BuildGame;
        Application.LoadLevel("game");
        PlayerLoop.Frame(0.1f, KeyCode.None);
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ');
            GameManager gm = GameObject.FindObjectsOfType<GameManager>()[0];
            if (words[0] == "wait")
            {
                // The bound is parsed again on each pass: "wait 1.5" runs 15 frames, and "wait
                // 1.55" runs 16 because i keeps going while it is below 15.5.
                for (int i = 0; i < float.Parse(words[1]) * 10; i++)
                {
                    PlayerLoop.Frame(0.1f, KeyCode.None);
                }
            }
            else if (words[0] != "click")
            {
                // Any other word, including an empty line, runs one frame. Only up, down and space
                // press a key, and only for that frame.
                PlayerLoop.Frame(0.1f, words[0] == "up" ? KeyCode.UpArrow : words[0] == "down" ? KeyCode.DownArrow : words[0] == "space" ? KeyCode.Space : KeyCode.None);
            }
            else if (gm.boton.activeSelf)
            {
                // A click does something only while the button is shown. The extra frame lets any
                // behaviour not yet started run Start before the board is printed.
                gm.resetGame();
                PlayerLoop.Frame(0.1f, KeyCode.None);
            }
            Print();
        }
    }

    public static void BuildGame()
    {
        GameManager gm = new GameObject().AddComponent<GameManager>();
        gm.vidas = 3;
        gm.puntuacion = new Text();
        gm.textoVic = new Text { text = "You win!" };
        gm.textoDerr = new Text { text = "Game over" };
        gm.boton = new GameObject();
        gm.vida1 = new GameObject();
        gm.vida2 = new GameObject();
        gm.vida3 = new GameObject();
        gm.vida4 = new GameObject();

        // These are templates, switched off at once so that the tag searches and the frame loop
        // skip them. The sign of the speed becomes direccion: the beer gets 8 with -1, and the
        // glass gets 4 with 1.
        GameObject beer = Thing("destBeer", 0, 0, 0.2f, -8);
        GameObject glass = Thing("destGlass", 0, 0, 0.2f, 4);
        beer.SetActive(false);
        glass.SetActive(false);

        for (int i = 1; i <= 4; i++)
        {
            Thing("Untagged", 8, i, 0, 0).AddComponent<PlayerStandPoint>().orden = i;
            // Speed is 1.1 - 0.1i, which gives 1.0 on bar 1 down to 0.7 on bar 4.
            GameObject cliente = Thing("destCliente", 0, i, 0.4f, 1.1f - 0.1f * i);
            NPC npc = cliente.AddComponent<NPC>();
            npc.objetoADevolver = glass;
            npc.spawnPoint = cliente;
            // Zone returns its object, so two zones stack on one object. The left end handles
            // beers and customers, with points only for customers. The right end handles customers
            // and glasses, with no points.
            Zone(Zone(Thing("Untagged", -1, i, 0.4f, 0), "destBeer", false, gm), "destCliente", true, gm);
            Zone(Zone(Thing("Untagged", 9.5f, i, 0.4f, 0), "destCliente", false, gm), "destGlass", false, gm);
        }

        GameObject player = Thing("Player", 8, 1, 0.4f, 0);
        player.AddComponent<PlayerMovement>().ObjetoADisparar = beer;
        Zone(player, "destGlass", true, gm);
    }

    static GameObject Thing(string tag, float x, float y, float radius, float speed)
    {
        GameObject o = new GameObject();
        o.tag = tag;
        o.transform.position = new Vector3(x, y, 0);
        o.AddComponent<Collider2D>().radius = radius;
        HorizMovement move = o.AddComponent<HorizMovement>();
        move.velxunitPerSeconds = Math.Abs(speed);
        move.direccion = Math.Sign(speed);
        return o;
    }

    static GameObject Zone(GameObject o, string tag, bool daPuntos, GameManager gm)
    {
        DeadZone zone = o.AddComponent<DeadZone>();
        zone.objetoADestruir = tag;
        zone.daPuntos = daPuntos;
        zone.gm = gm;
        return o;
    }

    static void Print()
    {
        GameManager gm = GameObject.FindObjectsOfType<GameManager>()[0];
        Console.WriteLine(gm.puntuacion.text);
        Console.WriteLine("Lives: " + new[] { gm.vida1, gm.vida2, gm.vida3, gm.vida4 }.Count(v => v.activeSelf));
        for (int bar = 1; bar <= 4; bar++)
        {
            char[] cells = new string('.', 10).ToCharArray();
            for (int k = 0; k < Tags.Length; k++)
            {
                // Math.Round rounds halves to even, so 1.5 and 2.5 both fall on bar 2.
                foreach (GameObject o in GameObject.FindGameObjectsWithTag(Tags[k]).Where(o => Math.Round(o.transform.position.y) == bar))
                {
                    // 9.5 rounds to 10 and is clamped into column 9, and -1 is clamped into column
                    // 0.
                    cells[Math.Clamp((int)Math.Round(o.transform.position.x), 0, 9)] = "CBGP"[k];
                }
            }
            Console.WriteLine(new string(cells));
        }
        if (gm.boton.activeSelf)
        {
            Console.WriteLine(gm.textoVic.text + "\n" + gm.textoDerr.text);
        }
    }
}
