/*
 * Manages which ship prefab the player uses, along with the ship selection and info panels. The
 * chosen ship's number is kept under the PlayerPrefs key NewMatricula. Start reads it,
 * Comprobacion maps it to the Resources prefab M_001 to M_005, and Instanciando spawns that prefab
 * under ObjectPadre. Each BarcoNN_Seleccionado method destroys the current object tagged Player,
 * then loads and saves the new choice, spawns it and closes its info and selection panels.
 */
using UnityEngine;

public class SeleccionarBarco : MonoBehaviour
{
    /// <summary>
    /// Loaded from PlayerPrefs in Start; 0 means nothing was saved yet, and Comprobacion then falls
    /// back to the first ship.
    /// </summary>
    public int NºMatriculaBarco;

    public GameObject PanelBarcoSeleccionado;

    //Este lo busta por el resources
    public GameObject BarcoSeleccionado;

    //Aqui lo guarda en variable
    public GameObject ObjectPadre;
    /// <summary>
    /// Holds the object found by the Player tag just before it is destroyed; it is only used inside
    /// the selection methods.
    /// </summary>
    GameObject BarcoAnterior;

    [Header("Barcos Info y seleccion")]

    public GameObject BarcoSupervivencia;
    public GameObject BarcoChino;
    public GameObject BarcoVikingo;
    public GameObject Sunny;
    public GameObject GoldJackson;

    void Start()
    {
        // GetInt returns 0 when the key is missing, which Comprobacion handles as its own case.
        NºMatriculaBarco = PlayerPrefs.GetInt("NewMatricula");
        Comprobacion();
        // Must run after Comprobacion, which sets BarcoSeleccionado from the saved number; with a
        // number outside 0 to 5 the Inspector value is spawned.
        Instanciando();
    }

    //Metodo que coje el barco que hemos seleccionado y lo pone en el padre
    public void Instanciando()
    {
        GameObject ObjetoInstanciado = Instantiate(BarcoSeleccionado);
        // The object is parented first, then given the parent's world position and rotation, so
        // the ship sits exactly on ObjectPadre.
        ObjetoInstanciado.transform.parent = ObjectPadre.transform;
        ObjetoInstanciado.transform.position = ObjectPadre.transform.position;
        ObjetoInstanciado.transform.rotation = ObjectPadre.transform.rotation;   
    }

    //Desactivar panel seleccion de barco
    public void DesactivarSeleccionBarco()
    {
        PanelBarcoSeleccionado.SetActive(false);
    }


    //Activar panel de seleccion de barco
    public void ActivarSeleccionBarco()
    {
        PanelBarcoSeleccionado.SetActive(true);
    }

    //Activar informacion del barco supervivencia
    public void BarcoSupervivenciaInfo()
    {
        BarcoSupervivencia.SetActive(true);
    }

    //Activar informacion del barco chino
    public void BarcoChinoInfo()
    {
        BarcoChino.SetActive(true);
    }

    //Activar informacion del Sunny
    public void SunnyInfo()
    {
        Sunny.SetActive(true);
    }

    //Activar informacion del barco vikingo
    public void BarcoVikingoInfo()
    {
        BarcoVikingo.SetActive(true);
    }

    //Activar informacion del Gold Jackson
    public void GoldJacksonInfo()
    {
        GoldJackson.SetActive(true);
    }

    //Desactiva los barcos de informacion de los barcos
    public void ExitBarcoInfo()
    {
        // Hides every info panel at once, whichever one was opened.
        BarcoSupervivencia.SetActive(false);
        BarcoChino.SetActive(false);
        BarcoVikingo.SetActive(false);
        Sunny.SetActive(false);
        GoldJackson.SetActive(false);
    }
    //////SELECIONADORES
    //Barco de inicio
    public void Barco01_Seleccionado()
    {
        BarcoAnterior = GameObject.FindGameObjectWithTag("Player");
        // Destroy takes effect at the end of the frame, so the old object still exists while
        // Instanciando spawns the new one below.
        Destroy(BarcoAnterior);

        BarcoSeleccionado = Resources.Load<GameObject>("M_001");
        // Saved before spawning so the next Start restores this ship; the methods below repeat the
        // pattern with numbers 2 to 5.
        PlayerPrefs.SetInt("NewMatricula", 1);

        Instanciando();

        BarcoSupervivencia.SetActive(false);
        PanelBarcoSeleccionado.SetActive(false);
    }

    //Sunny
    public void Barco02_Seleccionado()
    {
        BarcoAnterior = GameObject.FindGameObjectWithTag("Player");
        Destroy(BarcoAnterior);

        BarcoSeleccionado = Resources.Load<GameObject>("M_002");
        PlayerPrefs.SetInt("NewMatricula", 2);

        Instanciando();

        Sunny.SetActive(false);
        PanelBarcoSeleccionado.SetActive(false);
    }

    //Barco Chino
    public void Barco03_Seleccionado()
    {
        BarcoAnterior = GameObject.FindGameObjectWithTag("Player");
        Destroy(BarcoAnterior);

        BarcoSeleccionado = Resources.Load<GameObject>("M_003");
        PlayerPrefs.SetInt("NewMatricula", 3);

        Instanciando();

        BarcoChino.SetActive(false);
        PanelBarcoSeleccionado.SetActive(false);
    }

    //Barco Vikingo
    public void Barco04_Seleccionado()
    {
        BarcoAnterior = GameObject.FindGameObjectWithTag("Player");
        Destroy(BarcoAnterior);

        BarcoSeleccionado = Resources.Load<GameObject>("M_004");
        PlayerPrefs.SetInt("NewMatricula", 4);

        Instanciando();

        BarcoVikingo.SetActive(false);
        PanelBarcoSeleccionado.SetActive(false);
    }

    //Gold Jackson
    public void Barco05_Seleccionado()
    {
        BarcoAnterior = GameObject.FindGameObjectWithTag("Player");
        Destroy(BarcoAnterior);

        BarcoSeleccionado = Resources.Load<GameObject>("M_005");
        PlayerPrefs.SetInt("NewMatricula", 5);

        Instanciando();

        GoldJackson.SetActive(false);
        PanelBarcoSeleccionado.SetActive(false);
    }


    public void Comprobacion()
    {
        // With no saved key, the first ship is loaded and 1 is stored for later launches, but
        // NºMatriculaBarco itself stays 0 until the next Start reads it back.
        if (NºMatriculaBarco == 0)
        {
            BarcoSeleccionado = Resources.Load<GameObject>("M_001");
            PlayerPrefs.SetInt("NewMatricula", 1);
        }

        if (NºMatriculaBarco == 1)
        {
            BarcoSeleccionado = Resources.Load<GameObject>("M_001");
        }

        if (NºMatriculaBarco == 2)
        {
            BarcoSeleccionado = Resources.Load<GameObject>("M_002");
        }

        if (NºMatriculaBarco == 3)
        {
            BarcoSeleccionado = Resources.Load<GameObject>("M_003");
        }

        if (NºMatriculaBarco == 4)
        {
            BarcoSeleccionado = Resources.Load<GameObject>("M_004");
        }

        if (NºMatriculaBarco == 5)
        {
            BarcoSeleccionado = Resources.Load<GameObject>("M_005");
        }
    }


}
