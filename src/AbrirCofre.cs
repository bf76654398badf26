/*
 * Runs the chest-opening screen: opening a chest shows it with a tap prompt, a tap sets a flag,
 * and the next Update plays the prize animations, rolls and grants the prizes, then shows the back
 * menu. Each roll adds coins or gems to the static totals in ControladorTienda, or adds ship
 * fragments and unlock flags in PlayerPrefs. It also spawns a prize prefab under one of the
 * PadrePremio slots. Closing the chest restores the ship view and destroys the spawned prizes
 * through BackMenu. The Basico and Raro flags set when a chest opens decide how many slots are
 * rolled.
 */
using UnityEngine;


public class AbrirCofre : MonoBehaviour
{
    public ControladorTienda ScriptTienda;
    public GameObject Fondo;
    public GameObject UI_Componentes;
    public GameObject HomeCofre;
    public GameObject BarcoSelecionado;
    public GameObject Cofres;
    public Animator CofreCompleto;
    public GameObject TocarPantalla;

    [Header("CofreBasico")]
    public GameObject CofreBasico;
    public Animator CofreBasicoAnimar;
    public Animation AbrirCofreBasicoAnim;
    /// <summary>
    /// Set by AbrirCofreBasico or AbrirCofreRaro, then read and cleared by DarPremioAleatorio to
    /// decide how many prize slots get filled.
    /// </summary>
    public bool Basico;

    [Header("Raro")]
    public GameObject CofreRaro;
    public Animator CofreRaroAnimar;
    public bool Raro;

    [Header("ActivarPremios")]
    public const int NumeroPremios = 3;
    [Header("PadresAInstanciar")]
    public GameObject[] PadrePremio;
    [Header("PremiosObj")]
    public GameObject[] Premios;

    [Header("AnimacionesPremio")]
    public Animator Premio1;
    public Animator Premio2;
    public Animator Premio3;

    [Header("PremiosAleatorios")]
    public int MinValue;
    public int MaxValue;
    /// <summary>
    /// Only element 0 is written, holding the latest roll, so the array needs at least one entry.
    /// </summary>
    public int[] Num_Premio;


    /// <summary>
    /// Raised by TocarParaAbrir and consumed by Update, so the prize sequence runs once per tap.
    /// </summary>
    private bool Comprobación;
    /// <summary>
    /// Prize instances spawned per slot, kept so BackMenu can destroy them when the chest screen
    /// closes.
    /// </summary>
    GameObject[] HijosPremio = new GameObject[NumeroPremios];

    private void Start()
    {
        // All chest visuals start hidden until a purchase in ControladorTienda opens a chest.
        Comprobación = false;

        Fondo.SetActive(false);
        HomeCofre.SetActive(false);
        Cofres.SetActive(false);
        CofreBasico.SetActive(false);
        CofreRaro.SetActive(false);
        TocarPantalla.SetActive(false);
    }
    private void Update()
    {
        // Order matters: animations start, prizes are rolled while Basico/Raro are still set, and
        // the flag is cleared so the next frame does not roll again. Only then does the back menu
        // appear.
        if (Comprobación)
        {
            Debug.Log("IsWork " );
            ActivarPremioAnimation();
            DarPremioAleatorio();
            Comprobación = false;
            EnableBackMenu();
        }
       
        

    }
    /// <summary>
    /// Closes either chest type: it hides both chest objects, resets the shared "Abrir" parameter
    /// so the next opening animates again, and calls BackMenu to remove spawned prizes.
    /// </summary>
    public void CerrarCofreBasico()
    {
      
        BarcoSelecionado.SetActive(true);
        Fondo.SetActive(false);

        Cofres.SetActive(false);
        UI_Componentes.SetActive(true);
        CofreBasico.SetActive(false);
        CofreRaro.SetActive(false);
        CofreCompleto.SetBool("Abrir", false);
        BackMenu();
    }
    /// <summary>
    /// Called by ControladorTienda.CofreBase after the coins are deducted; marks the basic chest
    /// for the prize count and shows it with the tap prompt.
    /// </summary>
    public void AbrirCofreBasico()
    {
        Basico = true;

        Fondo.SetActive(true);

        BarcoSelecionado.SetActive(false);
        Cofres.SetActive(true);
        HomeCofre.SetActive(false);
        TocarPantalla.SetActive(true);

        UI_Componentes.SetActive(false);
        CofreBasico.SetActive(true);
        CofreRaro.SetActive(false);
    }

    /// <summary>
    /// Called by ControladorTienda.CofreRaro after the gems are deducted; same screen setup as the
    /// basic chest but with the rare chest visible.
    /// </summary>
    public void AbrirCofreRaro()
    {

        Raro = true;

        Fondo.SetActive(true);

        BarcoSelecionado.SetActive(false);

        Cofres.SetActive(true);
        HomeCofre.SetActive(false);
        TocarPantalla.SetActive(true);

        UI_Componentes.SetActive(false);
        CofreRaro.SetActive(true);
        CofreBasico.SetActive(false);
     


    }

    /// <summary>
    /// Handler for the tap-to-open prompt: it opens the chest that is shown and hides the prompt so
    /// the same tap cannot be repeated.
    /// </summary>
    public void TocarParaAbrir()
    {
        // The open methods activate only one chest object, so exactly one of these branches runs
        // per tap.
        if (CofreBasico.activeSelf)
        {
            Debug.Log("IsWork? ");
            TocarPantalla.SetActive(false);
            // The flag only schedules the prizes; Update performs the roll on the next frame.
            Comprobación = true;
            CofreCompleto.SetBool("Abrir", true);
            CofreBasicoAnimar.SetBool("On", true);
        }
        if (CofreRaro.activeSelf)
        {
            Debug.Log("acumapatad? ");
            TocarPantalla.SetActive(false);
            Comprobación = true;
            CofreCompleto.SetBool("Abrir", true);
            CofreRaroAnimar.SetBool("On", true);
        }


    }

    public void ActivarPremioAnimation()
    {
        // All three prize animators are triggered whatever the number of slots filled.
        Premio1.SetBool("PremioOn", true);
        Premio2.SetBool("PremioOn", true);
        Premio3.SetBool("PremioOn", true);

    }

    public void EnableBackMenu()
    {
        HomeCofre.SetActive(true);
    }

    public void BackMenu()
    {

        // Slots are nulled after destruction, so a repeated call skips them; empty slots are
        // ignored.
        for (int i = 0; i < HijosPremio.Length; i++)
        {
            if (HijosPremio[i] != null)
            {
                Destroy(HijosPremio[i]);
                HijosPremio[i] = null;
            }
        }
        Premio1.SetBool("PremioOn", false);
        Premio2.SetBool("PremioOn", false);
        Premio3.SetBool("PremioOn", false);
        // Hiding the back menu here undoes EnableBackMenu for the next chest.
        HomeCofre.SetActive(false);
    }
    public void DarPremioAleatorio()
    {
        // Example: with three PadrePremio slots, a basic chest rolls 3 - 2 = 1 prize and a rare
        // chest 3 - 1 = 2.
        int Nº_TotalPremios = PadrePremio.Length;
        Debug.Log("tamaño =" + Nº_TotalPremios);

        if (Basico)
        {
            Nº_TotalPremios = Nº_TotalPremios - 2;
            Debug.Log("tamaño =" + Nº_TotalPremios);
        }
        if (Raro)
        {
            Nº_TotalPremios = Nº_TotalPremios - 1;
            Debug.Log("tamaño =" + Nº_TotalPremios);
        }
        // Clearing both flags keeps one chest's type from affecting the next; with neither set,
        // every PadrePremio slot is rolled.
        Basico = false;
        Raro = false;
        for (int i = 0; i < Nº_TotalPremios; i++)
        {


            // For example, MinValue 0 and MaxValue 101 yields 0 to 100 inclusive.
            int Take = UnityEngine.Random.Range(MinValue, MaxValue);
            Num_Premio[0] = Take;
            Debug.Log("El premio " + i + " tocado es el " + Take);

            // Up to 30: 10 coins and Premios[0]. Each branch adds to the static ControladorTienda
            // total, saves it to PlayerPrefs, spawns its prefab under slot i and records it in
            // HijosPremio[i].
            if (Num_Premio[0] <= 30)
            {
                int MonedasPremio = 10;
                ControladorTienda.MonedasActuales = ControladorTienda.MonedasActuales + MonedasPremio;
                PlayerPrefs.SetInt("MonedasJugador", ControladorTienda.MonedasActuales);

                Debug.Log("Has ganado " + MonedasPremio + "monedas");
                GameObject premio = Instantiate(Premios[0]);
                GameObject parentpriemio = PadrePremio[i];
                // The prize is parented to the slot and then given the slot's world position and
                // rotation, so it appears exactly on the slot.
                premio.transform.parent = parentpriemio.transform;
                premio.transform.position = parentpriemio.transform.position;
                premio.transform.rotation = parentpriemio.transform.rotation;
                // The index i must stay below NumeroPremios, since HijosPremio holds only that
                // many entries.
                HijosPremio[i] = premio;


            }
            //-------------------------------------------------------
            else if (Num_Premio[0] >= 30 && Num_Premio[0] <= 50)
            {
                int MonedasPremio = 20;
                ControladorTienda.MonedasActuales = ControladorTienda.MonedasActuales + MonedasPremio;
                PlayerPrefs.SetInt("MonedasJugador", ControladorTienda.MonedasActuales);

                Debug.Log("Has ganado " + MonedasPremio + "monedas");
                GameObject premio = Instantiate(Premios[1]);
                GameObject parentpriemio = PadrePremio[i];
                premio.transform.parent = parentpriemio.transform;
                premio.transform.position = parentpriemio.transform.position;
                premio.transform.rotation = parentpriemio.transform.rotation;
                HijosPremio[i] = premio;

            }
            //-------------------------------------------------------
            else if (Num_Premio[0] >= 51 && Num_Premio[0] <= 60)
            {
                int Gemaspremio = 5;
                ControladorTienda.GemasActuales = ControladorTienda.GemasActuales + Gemaspremio;
                PlayerPrefs.SetInt("GemasJugador", ControladorTienda.GemasActuales);
                Debug.Log("Has ganado " + Gemaspremio + "Gemas");
                GameObject premio = Instantiate(Premios[2]);
                GameObject parentpriemio = PadrePremio[i];
                premio.transform.parent = parentpriemio.transform;
                premio.transform.position = parentpriemio.transform.position;
                premio.transform.rotation = parentpriemio.transform.rotation;
                HijosPremio[i] = premio;

            }
            //-------------------------------------------------------
            else if (Num_Premio[0] >= 61 && Num_Premio[0] <= 70)
            {
                int MonedasPremio = 50;
                ControladorTienda.MonedasActuales = ControladorTienda.MonedasActuales + MonedasPremio;
                PlayerPrefs.SetInt("MonedasJugador", ControladorTienda.MonedasActuales);
                Debug.Log("Has ganado " + MonedasPremio + "monedas");
                GameObject premio = Instantiate(Premios[3]);
                GameObject parentpriemio = PadrePremio[i];
                premio.transform.parent = parentpriemio.transform;
                premio.transform.position = parentpriemio.transform.position;
                premio.transform.rotation = parentpriemio.transform.rotation;
                HijosPremio[i] = premio;

            }
            else if (Num_Premio[0] >= 71 && Num_Premio[0] <= 75)
            {
                int MonedasPremio = 100;
                ControladorTienda.MonedasActuales = ControladorTienda.MonedasActuales + MonedasPremio;
                PlayerPrefs.SetInt("MonedasJugador", ControladorTienda.MonedasActuales);
                Debug.Log("Has ganado " + MonedasPremio + "monedas");
                GameObject premio = Instantiate(Premios[4]);
                GameObject parentpriemio = PadrePremio[i];
                premio.transform.parent = parentpriemio.transform;
                premio.transform.position = parentpriemio.transform.position;
                premio.transform.rotation = parentpriemio.transform.rotation;
                HijosPremio[i] = premio;

            }
            //-------------------------------------------------------
            else if (Num_Premio[0] >= 76 && Num_Premio[0] <= 85)
            {
                int Gemaspremio = 10;
                ControladorTienda.GemasActuales = ControladorTienda.GemasActuales + Gemaspremio;
                PlayerPrefs.SetInt("GemasJugador", ControladorTienda.GemasActuales);
                Debug.Log("Has ganado " + Gemaspremio + "Gemas");
                GameObject premio = Instantiate(Premios[5]);
                GameObject parentpriemio = PadrePremio[i];
                premio.transform.parent = parentpriemio.transform;
                premio.transform.position = parentpriemio.transform.position;
                premio.transform.rotation = parentpriemio.transform.rotation;
                HijosPremio[i] = premio;
            }
            //-------------------------------------------------------
            else if (Num_Premio[0] >= 86 && Num_Premio[0] <= 90)
            {
                // Fragments live only in PlayerPrefs, so the stored count is read, increased and
                // written back.
                int GanarformentosBarco = PlayerPrefs.GetInt("FragmentosBsupervivencia");
                int Fragmentos = 2;
                PlayerPrefs.SetInt("FragmentosBsupervivencia", GanarformentosBarco + Fragmentos);
                Debug.Log("Has ganado UN BARCO");
                PlayerPrefs.SetInt("ChinoDes", 1);
                GameObject premio = Instantiate(Premios[6]);
                GameObject parentpriemio = PadrePremio[i];
                premio.transform.parent = parentpriemio.transform;
                premio.transform.position = parentpriemio.transform.position;
                premio.transform.rotation = parentpriemio.transform.rotation;
                HijosPremio[i] = premio;
            }
            //-------------------------------------------------------
            else if (Num_Premio[0] >= 91 && Num_Premio[0] <= 95)
            {
                int GanarformentosBarco = PlayerPrefs.GetInt("FragmentosBsupervivencia");
                int Fragmentos = 2;
                PlayerPrefs.SetInt("FragmentosBsupervivencia", GanarformentosBarco + Fragmentos);
                Debug.Log("Has ganado UN BARCO");
                PlayerPrefs.SetInt("VikingDes", 1);
                GameObject premio = Instantiate(Premios[7]);
                GameObject parentpriemio = PadrePremio[i];
                premio.transform.parent = parentpriemio.transform;
                premio.transform.position = parentpriemio.transform.position;
                premio.transform.rotation = parentpriemio.transform.rotation;
                HijosPremio[i] = premio;
            }
            //-------------------------------------------------------
            else if (Num_Premio[0] >= 96 && Num_Premio[0] <= 100)
            {
                PlayerPrefs.SetInt("GoldenJacksonDes", 1);
                GameObject premio = Instantiate(Premios[9]);
                GameObject parentpriemio = PadrePremio[i];
                premio.transform.parent = parentpriemio.transform;
                premio.transform.position = parentpriemio.transform.position;
                premio.transform.rotation = parentpriemio.transform.rotation;
                HijosPremio[i] = premio;
            }
        }


    }
}
