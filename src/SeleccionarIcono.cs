/*
 * Shows the player's chosen icon on the UI Image named IconoCambiante and lets the player change
 * it. The choice is a number from 1 to 5 kept under the PlayerPrefs key NewIcon. Each number maps
 * to the Resources sprite Sprites/IconPlayer/IconN. Start finds the image, hides the picker, reads
 * the number and applies it through Comprobacion. Each IconNN_Seleccionado method swaps the
 * sprite, saves its number and closes the picker.
 */
using UnityEngine;
using UnityEngine.UI;
public class SeleccionarIcono : MonoBehaviour
{
    public int NºIcono;

    public GameObject SeleccionaIcono;

    public Image UI_IconPlayer;

    public Image[] Iconos;

    public void Start()
    {
        // Overwrites any value set in the Inspector; GameObject.Find returns null when no active
        // object has that name, and GetComponent would then throw.
        UI_IconPlayer = GameObject.Find("IconoCambiante").GetComponent<Image>();
        DesactivarSeleccionIcono();
        NºIcono = PlayerPrefs.GetInt("NewIcon");

        // A missing key reads as 0, so 1 is stored for later loads; NºIcono stays 0 here, so
        // Comprobacion matches no case and the image keeps its current sprite.
        if (NºIcono == 0)
        {
            PlayerPrefs.SetInt("NewIcon", 1);
        }

        Comprobacion();
    }

    public void ActivarSeleccionIcono()
    {
        SeleccionaIcono.SetActive(true);
    }


    public void DesactivarSeleccionIcono()
    {
        SeleccionaIcono.SetActive(false);
    }

    //Icono de inicio
    public void Icon01_Seleccionado()
    {
        UI_IconPlayer.sprite = Resources.Load<Sprite>("Sprites/IconPlayer/Icon1");

        PlayerPrefs.SetInt("NewIcon", 1);
        DesactivarSeleccionIcono();
    }

    //Imperdible
    public void Icon02_Seleccionado()
    {
        UI_IconPlayer.sprite = Resources.Load<Sprite>("Sprites/IconPlayer/Icon2");

        PlayerPrefs.SetInt("NewIcon", 2);
        DesactivarSeleccionIcono();
    }

    //Banderín
    public void Icon03_Seleccionado()
    {
        UI_IconPlayer.sprite = Resources.Load<Sprite>("Sprites/IconPlayer/Icon3");
        PlayerPrefs.SetInt("NewIcon", 3);
        DesactivarSeleccionIcono();
    }


    //Círculo de vida
    public void Icon04_Seleccionado()
    {
        UI_IconPlayer.sprite = Resources.Load<Sprite>("Sprites/IconPlayer/Icon4");
        PlayerPrefs.SetInt("NewIcon", 4);
        DesactivarSeleccionIcono();
    }


    //Estrella
    public void Icon05_Seleccionado()
    {
        UI_IconPlayer.sprite = Resources.Load<Sprite>("Sprites/IconPlayer/Icon5");
        PlayerPrefs.SetInt("NewIcon", 5);
        DesactivarSeleccionIcono();
    }

    /// <summary>
    /// Numbers outside 1 to 5 match no case and leave the sprite unchanged.
    /// </summary>
    public void Comprobacion()
    {

        if (NºIcono == 1)
        {
            UI_IconPlayer.sprite = Resources.Load<Sprite>("Sprites/IconPlayer/Icon1");
        }

        if (NºIcono == 2)
        {
            UI_IconPlayer.sprite = Resources.Load<Sprite>("Sprites/IconPlayer/Icon2");
        }

        if (NºIcono == 3)
        {
            UI_IconPlayer.sprite = Resources.Load<Sprite>("Sprites/IconPlayer/Icon3");

        }

        if (NºIcono == 4)
        {
            UI_IconPlayer.sprite = Resources.Load<Sprite>("Sprites/IconPlayer/Icon4");

        }

        if (NºIcono == 5)
        {
            UI_IconPlayer.sprite = Resources.Load<Sprite>("Sprites/IconPlayer/Icon5");
        }

    }
}
