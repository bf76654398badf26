/*
 * Unity component whose public methods show or hide the shop and settings panels and switch among
 * three boat-selection objects, while pressing Escape quits the application.
 */
using UnityEngine;

public class AbriendoMenus : MonoBehaviour
{
    public GameObject PanelTienda;
    public GameObject PanelAjustes;

    [Header("SelecionBARCO")]
    public GameObject COMUN;
    public GameObject RARO;
    public GameObject LEGENDARIO;

    /// <summary>
    /// Polled every frame, so Escape quits from any screen this component is active on.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void DesactivarTienda()
    {
        PanelTienda.SetActive(false);
    }

    public void ActivarTienda()
    {
        PanelTienda.SetActive(true);
    }

    public void DesactivarAjustes()
    {
        PanelAjustes.SetActive(false);
    }

    public void ActivarAjustes()
    {
        PanelAjustes.SetActive(true);
    }

    /// <summary>
    /// Each selection method sets all three objects, leaving only the chosen one active whatever
    /// was shown before.
    /// </summary>
    public void ActivarComun()
    {
        COMUN.SetActive(true);
        RARO.SetActive(false);
        LEGENDARIO.SetActive(false);
    }

    public void ActivarRaro()
    {
        COMUN.SetActive(false);
        RARO.SetActive(true);
        LEGENDARIO.SetActive(false);
    }

    public void ActivarLegendario()
    {
        COMUN.SetActive(false);
        RARO.SetActive(false);
        LEGENDARIO.SetActive(true);
    }
}
