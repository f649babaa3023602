/*
 * Keeps score and lives, shows them in the UI, and each frame counts the tagged glasses, customers
 * and beers left in the scene. The round ends when none remain or lives drop to zero: juego goes
 * false, which freezes pierdeVida and ganaPuntos, and the reset button appears.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public Text puntuacion;
    public GameObject vida1;
    public GameObject vida2;
    public GameObject vida3;
    public GameObject vida4;
    public GameObject boton;
    public Text textoVic;
    public Text textoDerr;

    private int score;
    public int vidas;
    
    
    private int cuantos;
    private int cervezas;
    private int vasos;
    private int clientes;
    /// <summary>
    /// Never set back to true here; reloading the scene resets it.
    /// </summary>
    private bool juego = true;

    void Start()
    {
        updateGUI();
        boton.SetActive(false);
    }

    void Update()
    {
        vasos = GameObject.FindGameObjectsWithTag("destGlass").Length;
        clientes = GameObject.FindGameObjectsWithTag("destCliente").Length;
        cervezas = GameObject.FindGameObjectsWithTag("destBeer").Length;
        cuantos = vasos + clientes + cervezas;


        if (cuantos == 0 || vidas <= 0)
        {
            juego = false;
            boton.SetActive(true);

            // Zero objects with lives left is a win, so the defeat text is blanked; when both
            // conditions hold, neither text is changed.
            if (cuantos == 0 && vidas > 0)
            {
                textoDerr.text = " ";
            }
            else if (cuantos != 0 && vidas <= 0)
            {
                textoVic.text = " ";
            }

        }
    }
    /// <summary>
    /// One icon per life up to four: vidas = 2 shows vida1 and vida2 and hides vida3 and vida4.
    /// </summary>
    private void updateGUI()
    {
        if (vidas >= 1)
        {
            vida1.SetActive(true);
        }
        else vida1.SetActive(false);
        if (vidas >= 2)
        {
            vida2.SetActive(true);
        }
        else vida2.SetActive(false);
        if (vidas >= 3)
        {
            vida3.SetActive(true);
        }
        else vida3.SetActive(false);
        if (vidas >= 4)
        {
            vida4.SetActive(true);
        }
        else vida4.SetActive(false);

        puntuacion.text = "Score: " + score;
    }
    public void pierdeVida()
    {
        if (juego)
        {
            vidas--;
            updateGUI();
        }
          
    }
    public void ganaPuntos()
    {
        if (juego)
        {
            score++;
            updateGUI();
        }
    }
    public void resetGame()
    {
        Application.LoadLevel("game");
    }
}
