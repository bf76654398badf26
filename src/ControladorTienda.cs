/*
 * Shop and currency controller: it loads coins and gems from PlayerPrefs into static totals that
 * AbrirCofre also changes. Every frame it saves them back, refreshes the labels and re-checks ship
 * unlock flags. Each purchase method checks the balance, shows an alert when short, and otherwise
 * deducts, grants and saves. Chest purchases hand off to AbrirCofre to open the matching chest.
 */
using UnityEngine;
using UnityEngine.UI;


public class ControladorTienda : MonoBehaviour
{

    public AbrirCofre AbrirCofres;

    [Header("Monedas")]
    public Text MonedasText;
    public static int MonedasActuales; //Nuestro nuevo int
    public string Nº_Monedas;
    /// <summary>
    /// Amount added per call to GenerarMonedas.
    /// </summary>
    public int NuevasMonedas;


    [Header("Gemas")]
    public Text GemasText;
    public static int GemasActuales; //Nuestro nuevo int
    public string Nº_Gemas;
    public int NuevasGemas;

   
    [Header("PrecioCofres")]
    public int PrecioCofre1; //PRecio del cofre 1
    public int PrecioCofre2; //Precio del cofre 2
    public int PrecioCofre3; //Precio del cofre 3

    [Header("LoteMonedas")]
    public int PrecioLote1MonedasGemas; //Precio lote 1
    public int PrecioLote2MonedasGemas; //Precio lote 2
    public int PrecioLote3MonedasGemas; //Precio lote 3

    [Header("OfertasMonedas")]
    public int GemasLote1;
    public int GemasLote2; 
    public int GemasLote3;

    [Header("PrecioOfertas")]
    public int PrecioOferta1; //Precio de la oferta 1
    public int PrecioOferta2; //Precio de la oferta 2
    public int PrecioOferta3; //Precio de la oferta 3

    /// <summary>
    /// Shown when a purchase lacks funds and hidden again by Desactivaralerta.
    /// </summary>
    public GameObject AlertaMonedas; //LLamar alerta
    public GameObject AlertaGemas;


    [Header("PrecioOfertas")]
    public GameObject SunnyOculto;
    public GameObject ChinoOculto;
    public GameObject VikingoOculto;
    public GameObject GoldJacksonOculto;

    /// <summary>
    /// Static copies of the PlayerPrefs unlock flags, refreshed by ComporbacionOfertas.
    /// </summary>
    public static int THOUNSAND_SUNNY_Nº_OFERTA;
    public static int BarcoChinoStandard_Nº_OFERTA; 
    public static int BarcoVikingoStandard_Nº_OFERTA;
    public static int BarcoGoldenJackson_Nº_OFERTA;

    void Start()
    {
        // Missing keys read as 0, so a new player starts with no coins or gems.
        MonedasActuales = PlayerPrefs.GetInt("MonedasJugador");
        GemasActuales = PlayerPrefs.GetInt("GemasJugador");
        ComporbacionOfertas();
       
    }

    void Update()
    {
        // Running this every frame makes unlocks granted elsewhere, such as chest prizes, remove
        // shop entries right away, and persists any change to the static totals.
        ComporbacionOfertas();
        PlayerPrefs.SetInt("MonedasJugador", MonedasActuales);
        GuardarMonedas();

        PlayerPrefs.SetInt("GemasJugador", GemasActuales);
        GuardarGemas();

     }

    /// <summary>
    /// Only refreshes the label; saving is the PlayerPrefs call before it.
    /// </summary>
    public void GuardarMonedas()
    {
        MonedasText.text = MonedasActuales.ToString();
    }


    public void GuardarGemas()
    {
        GemasText.text = GemasActuales.ToString();
    }

    public void GenerarMonedas()
    {
        MonedasActuales = MonedasActuales + NuevasMonedas;
        PlayerPrefs.SetInt("MonedasJugador", MonedasActuales);
    }

    public void GenerarGemas()
    {
        // Always adds a fixed 1000 gems, unlike GenerarMonedas.
        GemasActuales = GemasActuales + 1000;
        PlayerPrefs.SetInt("GemasJugador", GemasActuales);
    }


    #region Cofres 

    public void AddGold(int amount)
    {
        MonedasActuales += amount;
        PlayerPrefs.SetInt("MonedasJugador", MonedasActuales);
    }

    public void AddGemas(int amount)
    {
        GemasActuales += amount;
        PlayerPrefs.SetInt("GemasJugador", GemasActuales);
    }

    public void CofreBase()
    {
        // "<= price - 1" means "< price". Example: with price 50, 49 coins shows the alert; 50
        // buys and leaves 0.
        if(MonedasActuales <= PrecioCofre1 -1)
        {
            AlertaMonedas.SetActive(true);
        }
        else
        {
            MonedasActuales = MonedasActuales - PrecioCofre1;
            PlayerPrefs.SetInt("MonedasJugador", MonedasActuales);
            // The chest opens only after the coins are spent and saved.
            AbrirCofres.AbrirCofreBasico();
            
        }
    }

    public void CofreRaro()
    {
        if (GemasActuales <= PrecioCofre2 - 1)
        {
            AlertaGemas.SetActive(true);
        }
        else
        {
            GemasActuales = GemasActuales - PrecioCofre2;
            PlayerPrefs.SetInt("GemasJugador", GemasActuales);
            AbrirCofres.AbrirCofreRaro();
        }
    }

    #endregion Cofre

    #region Ofertas

    public void Oferta1()
    {
        if (MonedasActuales <= PrecioOferta1 -1)
        {
            AlertaMonedas.SetActive(true);
        }
        else
        {
            // Paid in coins; sets the Chinese ship flag and refreshes its static copy.
            PlayerPrefs.SetInt("ChinoDes", 1); 
            MonedasActuales = MonedasActuales - PrecioOferta1;
            PlayerPrefs.SetInt("MonedasJugador", MonedasActuales);
            BarcoChinoStandard_Nº_OFERTA = PlayerPrefs.GetInt("ChinoDes");


            // Removed at once; ComporbacionOfertas would also remove it on the next frame from the
            // saved flag.
            Destroy(ChinoOculto);
        }
    }

    public void Oferta2()
    {
        if (GemasActuales <= PrecioOferta2 - 1)
        {
            AlertaGemas.SetActive(true);
        }
        else
        {
            // Paid in gems; unlocks the ship behind SunnyOculto.
            PlayerPrefs.SetInt("SunnyDes", 1);
            GemasActuales = GemasActuales - PrecioOferta2;
            PlayerPrefs.SetInt("GemasJugador", GemasActuales);
            THOUNSAND_SUNNY_Nº_OFERTA = PlayerPrefs.GetInt("SunnyDes");

            Destroy(SunnyOculto);
        }
    }

    public void Oferta3()
    {
        if (GemasActuales <= PrecioOferta3 - 1)
        {
            AlertaGemas.SetActive(true);
        }
        else
        {
            // Paid in gems; same flag as the top chest roll, so either path unlocks this ship.
            PlayerPrefs.SetInt("GoldenJacksonDes", 1);
            GemasActuales = GemasActuales - PrecioOferta3;
            PlayerPrefs.SetInt("GemasJugador", GemasActuales);
            BarcoGoldenJackson_Nº_OFERTA = PlayerPrefs.GetInt("GoldenJacksonDes");
            Destroy(GoldJacksonOculto);
        }
    }

    #endregion Ofertas

    #region Ventas
    //----- lOTES DE MONEDAS

    public void Coin_Lote1()
    {
        int Nº_MonedasOferta = 100;
        // Coin packs are paid in gems, using the same below-price check.
        if (GemasActuales <= PrecioLote1MonedasGemas - 1)
        {
            AlertaGemas.SetActive(true);
        }
        else
        {
            GemasActuales = GemasActuales - PrecioLote1MonedasGemas;
            PlayerPrefs.SetInt("GemasJugador", GemasActuales);
            MonedasActuales = MonedasActuales + Nº_MonedasOferta;
            PlayerPrefs.SetInt("MonedasJugador", MonedasActuales);
        }
    }

    public void Coin_Lote2()
    {
        int Nº_MonedasOferta = 500;
        if (GemasActuales <= PrecioLote2MonedasGemas - 1)
        {
            AlertaGemas.SetActive(true);
        }
        else
        {
            GemasActuales = GemasActuales - PrecioLote2MonedasGemas;
            PlayerPrefs.SetInt("GemasJugador", GemasActuales);
            MonedasActuales = MonedasActuales + Nº_MonedasOferta;
            PlayerPrefs.SetInt("MonedasJugador", MonedasActuales);
        }
    }

    public void Coin_Lote3()
    {
        int Nº_MonedasOferta = 1000;
        if (GemasActuales <= PrecioLote3MonedasGemas - 1)
        {
            AlertaGemas.SetActive(true);
        }
        else
        {
            GemasActuales = GemasActuales - PrecioLote3MonedasGemas;
            PlayerPrefs.SetInt("GemasJugador", GemasActuales);
            MonedasActuales = MonedasActuales + Nº_MonedasOferta;
            PlayerPrefs.SetInt("MonedasJugador", MonedasActuales);
        }
    }

    //------ LOTES DE GEMAS

    public void Gemas_Lote1()
    {
        int Nº_Gemas = 10;
        // Gem packs are paid in coins.
        if (MonedasActuales <= GemasLote1 - 1)
        {
            AlertaMonedas.SetActive(true);
        }
        else
        {
            MonedasActuales = MonedasActuales - GemasLote1;
            PlayerPrefs.SetInt("MonedasJugador", MonedasActuales);
            GemasActuales = GemasActuales + Nº_Gemas;
            PlayerPrefs.SetInt("GemasJugador", GemasActuales);
        }
    }

    public void Gemas_Lote2()
    {
        int Nº_Gemas = 30;
        if (MonedasActuales <= GemasLote2 - 1)
        {
            AlertaMonedas.SetActive(true);
        }
        else
        {
            MonedasActuales = MonedasActuales - GemasLote2;
            PlayerPrefs.SetInt("MonedasJugador", MonedasActuales);
            GemasActuales = GemasActuales + Nº_Gemas;
            PlayerPrefs.SetInt("GemasJugador", GemasActuales);
        }
    }

    public void Gemas_Lote3()
    {
        int Nº_Gemas = 100;
        if (MonedasActuales <= GemasLote3 - 1)
        {
            AlertaMonedas.SetActive(true);
        }
        else
        {
            MonedasActuales = MonedasActuales - GemasLote3;
            PlayerPrefs.SetInt("MonedasJugador", MonedasActuales);
            GemasActuales = GemasActuales + Nº_Gemas;
            PlayerPrefs.SetInt("GemasJugador", GemasActuales);
        }
    }

    #endregion Ventas

    public void Desactivaralerta()
    {
        AlertaMonedas.SetActive(false);
        AlertaGemas.SetActive(false);

    }

    public void ComporbacionOfertas()
    {
        // Unset keys read as 0, so an entry is destroyed only once its flag equals 1.
        THOUNSAND_SUNNY_Nº_OFERTA = PlayerPrefs.GetInt("SunnyDes");
        BarcoChinoStandard_Nº_OFERTA = PlayerPrefs.GetInt("ChinoDes");
        BarcoVikingoStandard_Nº_OFERTA = PlayerPrefs.GetInt("VikingDes");
        BarcoGoldenJackson_Nº_OFERTA = PlayerPrefs.GetInt("GoldenJacksonDes");

        if(THOUNSAND_SUNNY_Nº_OFERTA == 1)
        {
            Destroy(SunnyOculto);
        }
        if (BarcoChinoStandard_Nº_OFERTA == 1)
        {
            Destroy(ChinoOculto);
        }
        if (BarcoVikingoStandard_Nº_OFERTA == 1)
        {
            Destroy(VikingoOculto);
        }
        if (BarcoGoldenJackson_Nº_OFERTA == 1)
        {
            Destroy(GoldJacksonOculto);
        }

    }

}
