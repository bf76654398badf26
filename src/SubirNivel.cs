using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Script para subir el nivel



public class SubirNivel : MonoBehaviour
{

    //Variable para exp
    public int Exp;

    public int RequisitoUP = 100;
    public int ExpGanada = 10;

    //Texto nivel
    public Text NivelTexto;

    //LVActual
    public static int LV { get; set; } = 1;

    //Barra de exp
    public Slider BarraExp;

    #region SCRIPTS_ASOCIADOS
    public Temporizador TempScript;

    #endregion
    //Premios con subir de nivel
    [Header("Premios a la hora de subir un nivel")]
    public bool Lv_Up;


    //Pearmios
    public GameObject RecompensaSubirNivel;
    public Text MonedasTxt;
    public Text GemasTxt;
    public Text MaxEnergy;

    //Iconos
    public GameObject[] ICONO;
    public Image UI_IconPlayer;

    public ControladorTienda Tienda;

    void Start()
    {
        RecompensaSubirNivel.SetActive(false);

        LV = PlayerPrefs.GetInt("NivelActual");
        Exp = PlayerPrefs.GetInt("ExperienciaActual");
        // On first run all three read 0; Update then resets level and requirement to 1 and 100.
        RequisitoUP = PlayerPrefs.GetInt("RequisitoUP_Actual");

        NivelTexto.text = "LV: " + LV;

        ////////////////////////////////////////////////////
        //Comprobaciones para ver si entre un nivel y otro tienes suficiente exp
        //De no ser como en el tutorial no, si la tienes entre uno y otro te lo comprueba o te lo suma
        PlayerPrefs.SetInt("ExperienciaActual", Exp);

        //Esto es para quitar la modificacion del editor
        //Es otra comprobacion mas de no hacer comrpueba si tienes mas exp de la necesaria para subir nivel
        if (Exp != 0)
        {
            // Only one level is applied here, so experience above two thresholds stays stored
            // until GanarExp runs.
            if (Exp >= RequisitoUP)
            {
                Exp -= RequisitoUP;
                PlayerPrefs.SetInt("ExperienciaActual", Exp);

                LV++;
                PlayerPrefs.SetInt("NivelActual", LV);

                // Each level adds 100 to the requirement: 100, 200, 300 and so on.
                RequisitoUP += 100;
                PlayerPrefs.SetInt("RequisitoUP_Actual", RequisitoUP);

                Lv_Up = true;
                HasSubidodeNivel();
            }

            NivelTexto.text = "LV: " + LV;

        }
        ///////////////////////////////////////////////////



        if (LV >= 1)
        {
            // Indexes 0 to 5 are hard-coded, so ICONO needs at least six entries.
            for (int i = 0; i <= 5; i++)
            {
                ICONO[i].SetActive(false);
            }
        }
    }

    void Update()
    {
        // Both being 0 means the saved data is missing; this fixes it on the first frame.
        if (LV == 0 && RequisitoUP == 0)
        {
            LV = 1;
            PlayerPrefs.SetInt("NivelActual", LV);

            RequisitoUP = 100;
            PlayerPrefs.SetInt("RequisitoUP_Actual", RequisitoUP);

            NivelTexto.text = "LV: " + LV;
        }

        BarraExp.value = Exp;
        BarraExp.maxValue = RequisitoUP;
    }

    //Metodo para ganar exp
    public void GanarExp()
    {

        Exp = Exp + ExpGanada;
        PlayerPrefs.SetInt("ExperienciaActual", Exp);

        //Si la exp es mayor que los requisitos de subida
        if (Exp >= RequisitoUP)
        {
            //Resetear la exp actual que tiene
            Exp -= RequisitoUP;
            PlayerPrefs.SetInt("ExperienciaActual", Exp);

            //Incrementar el nivel
            LV++;

            PlayerPrefs.SetInt("NivelActual", LV);

            //Requisito mas dificl para subir nivel
            RequisitoUP += 100;

            PlayerPrefs.SetInt("RequisitoUP_Actual", RequisitoUP);

            Lv_Up = true;
            HasSubidodeNivel();
        }

        NivelTexto.text = "LV: " + LV;
    }

    //Metodo para dar las recompensas cuando sube de nivel
    public void HasSubidodeNivel()
    {
        if (Lv_Up)
        {
            Lv_Up = false;
            RecompensaSubirNivel.SetActive(true);

            //Dar el oro
            int _multiplicador = LV;

            //Que vale (50)
            int _valorPorLevel = 50;
            int _oroGanado = _multiplicador * _valorPorLevel;

            //Valor que nos sale
            MonedasTxt.text = "+" + (_oroGanado);

            //Dar las gemas 
            int _valorPorLevelGemas = 5;
            int _gemasGanadas = _multiplicador * _valorPorLevelGemas;
            GemasTxt.text = "+" + _gemasGanadas;

            // Raises the energy cap by 10 and also fills energy to that new cap; Temporizador
            // reads both values from PlayerPrefs every frame.
            int _Energia = (TempScript.MaxEnergia) + 10;
            MaxEnergy.text = "" + _Energia;

            Tienda.AddGold(_oroGanado);
            Tienda.AddGemas(_gemasGanadas);

            PlayerPrefs.SetInt("EnergiaActual", _Energia);
            PlayerPrefs.SetInt("MaxEnergia", _Energia);

            NewIcon();

            StartCoroutine("Desactivar");
        }
    }

    IEnumerator Desactivar()
    {
        yield return new WaitForSeconds(1);

        RecompensaSubirNivel.SetActive(false);
    }

    /// <summary>
    /// Unlocks the icon for the current level only for levels 2 to 5, because _Var equals i only
    /// when the level is at least 2, and levels above 5 are skipped.
    /// </summary>
    public void NewIcon()
    {
        int _myLevel = LV;
        int _Var = _myLevel - 2;
        for (int i = 0; i < ICONO.Length; i++)
        {
            if (i == _Var)
            {
                Debug.Log("LV =" + _myLevel);
                Debug.Log("VAR =" + _Var);
                Debug.Log("la i es =" + i);

                if (_myLevel <= 5)
                {
                    // Hides the lock at index equal to the level, matching the loop that hides
                    // indexes 0 to 5 in Start.
                    ICONO[_myLevel].SetActive(false);
                    UI_IconPlayer.sprite = Resources.Load<Sprite>("Sprites/IconPlayer/Icon" + _myLevel);
                }
            }

        }
    }
}
