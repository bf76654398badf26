/*
 * Tracks the player's energy, its maximum and a recovery countdown, all kept in PlayerPrefs so
 * other scripts and later sessions share them. Start catches up on the time that passed since
 * FechaGastoEnergia. If the saved estimate TiempoTotalEstimadoMin has passed, energy goes to full;
 * otherwise one point is added per MinRecover minutes. Update re-reads energy and max each frame,
 * then either holds the countdown when energy is full or runs RestarSegundos, which adds a point
 * when the countdown ends. RestarEnergia and GanarEnergia change energy by Coste, stamp the time
 * and recompute the minutes left to full.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Temporizador : MonoBehaviour
{
    public Text EnergiaText;

    public int NºEnergia;

    public int MaxEnergia;

    public Text contador;

    public GameObject Temp;

    /// <summary>
    /// The countdown is shown as Minutos:segundos1segundos2, so segundos1 is the tens digit of the
    /// seconds and segundos2 the units, and RestarSegundos counts them down.
    /// </summary>
    public float Minutos;
    public float segundos1;
    public float segundos2;


    /// <summary>
    /// Minutes needed to recover one energy point; both the live countdown and the offline catch-up
    /// in Start use it.
    /// </summary>
    public int MinRecover = 2; //Son 2 minutos

    public DateTime tiempo;
    public DateTime TiempoGastoEnergia;

    public TimeSpan Diferencia;

    //Modificador
    public int TiempoEstimadoMin;
    public int EnergiaGastada;

    public int Min;

    // Start is called before the first frame update
    void Start()

    {

        MaxEnergia = PlayerPrefs.GetInt("MaxEnergia");
        NºEnergia = PlayerPrefs.GetInt("EnergiaActual");

        // Both keys read 0 when nothing has been saved yet, so the first launch starts at 10 of
        // 10.
        if (MaxEnergia == 0 && NºEnergia == 0)
        {
            MaxEnergia = 10;
            NºEnergia = MaxEnergia;

            PlayerPrefs.SetInt("EnergiaActual", NºEnergia);
            PlayerPrefs.SetInt("MaxEnergia", MaxEnergia);
        }

        TiempoEstimadoMin = PlayerPrefs.GetInt("TiempoTotalEstimadoMin");

        tiempo = DateTime.Now;

        Debug.Log("hoy es..." + tiempo);

        if (PlayerPrefs.HasKey("FechaGastoEnergia"))
        {
            // Convert.ToDateTime parses with the current culture, the same culture
            // DateTime.ToString used when the value was saved.
            TiempoGastoEnergia = Convert.ToDateTime(PlayerPrefs.GetString("FechaGastoEnergia"));
            Debug.Log("Fecha de la ultima modificacion de energia..." + TiempoGastoEnergia.ToString());
            Diferencia = DateTime.Now - TiempoGastoEnergia;
            Debug.Log("Han pasado " + Diferencia.Days.ToString() + "Dias, " + Diferencia.Hours.ToString() + "horas y " + Diferencia.Minutes.ToString() + "Minutos");
            Debug.Log("Han pasado " + Diferencia.TotalMinutes.ToString() + "Total de minuts");

            // Whole hours, days included, plus the minutes, so 1 day and 5 minutes counts as
            // 1445 minutes.
            int _horas = (int)Diferencia.TotalHours;
            int _minutos = Diferencia.Minutes;

            Debug.Log("Minutos que Pasaron (Antes del calculo) " + _minutos);

            int _horatoRest = 1;

            // _horatoRest is fixed at 1, so the loop runs exactly _horas times, adding 60 minutes
            // each time.
            while (_horas >= _horatoRest)
            {
                _horas--;
                _minutos += 60;
            }

            Debug.Log("Calculo total de minutos Pasados " + _minutos);
            Min = _minutos;

            TiempoEstimadoMin = PlayerPrefs.GetInt("TiempoTotalEstimadoMin");

            Debug.Log("Minutos estimados " + TiempoEstimadoMin);

            // Enough time has passed to refill everything that was spent, so energy goes to the
            // saved max and both estimates are zeroed; FechaGastoEnergia is left as it was.
            if (_minutos >= TiempoEstimadoMin)
            {
                Debug.Log("Restaurando Energia...");
                MaxEnergia = PlayerPrefs.GetInt("MaxEnergia");
                NºEnergia = PlayerPrefs.GetInt("EnergiaActual");

                NºEnergia = MaxEnergia;

                EnergiaText.text = NºEnergia + "/" + MaxEnergia;
                // The countdown fields still hold their Inspector values here, since nothing in
                // Start sets them.
                contador.text = "" + Minutos + ":" + segundos1 + "" + segundos2;
                Temp.SetActive(false);
                Debug.Log("La energia fue restaurada");
                PlayerPrefs.SetInt("EnergiaActual", NºEnergia);

                PlayerPrefs.SetInt("TiempoTotalEstimadoMin", 0);
                PlayerPrefs.SetInt("TiempoEstimadoMin", 0);
            }
            else if (_minutos < TiempoEstimadoMin)
            {
                print("No se ha superado el tiempo necesario, para rellenar la energia al max, calculando datos");
                NºEnergia = PlayerPrefs.GetInt("EnergiaActual");
                // Minutes still needed to reach full; e.g. an estimate of 10 with 4 passed leaves
                // 6, which becomes the in-memory estimate.
                _minutos = TiempoEstimadoMin - _minutos;
                Debug.Log("Ahora faltan..." + TiempoEstimadoMin + "-" + Diferencia.Minutes.ToString() + "=" + _minutos);
                TiempoEstimadoMin = _minutos;
                Debug.Log("Ahora faltan..." + TiempoEstimadoMin + "Minturos para rellenar la enrgia al max");



                // All the minutes that passed, hours and days included, count for the points to
                // add.
                int min = (int)Diferencia.TotalMinutes;



                EnergiaText.text = NºEnergia + "/" + MaxEnergia;
                // Adds one point for each MinRecover minutes, so 7 minutes with MinRecover 2 adds
                // 3 points; the timestamp and the estimate keep the minute left over.
                while (min >= MinRecover)
                {
                    Debug.Log("Ahora faltan..." + TiempoEstimadoMin + "Minturos para rellenar la enrgia al max");
                    min = min - MinRecover;
                    NºEnergia++;
                    EnergiaText.text = NºEnergia + "/" + MaxEnergia;
                    Debug.Log("Energia..." + NºEnergia);
                    PlayerPrefs.SetInt("EnergiaActual", NºEnergia);
                    PlayerPrefs.SetInt("TiempoTotalEstimadoMin", TiempoEstimadoMin + min);
                    PlayerPrefs.SetString("FechaGastoEnergia", DateTime.Now.AddMinutes(-min).ToString());
                    Debug.Log("FechaGuardada corectamente");
                }


            }



        }
        else
        {
            // No timestamp has been saved yet by a spend, a gain or a recovered point, so energy
            // starts at the max in memory and the estimates are cleared.
            Debug.Log("Restaurando Energia...");
            NºEnergia = MaxEnergia;

            EnergiaText.text = NºEnergia + "/" + MaxEnergia;
            contador.text = "" + Minutos + ":" + segundos1 + "" + segundos2;
            Temp.SetActive(false);
            Debug.Log("La energia fue restaurada");


            PlayerPrefs.SetInt("TiempoTotalEstimadoMin", 0);
            PlayerPrefs.SetInt("TiempoEstimadoMin", 0);
        }
    }

    public void RestaurarTempo()
    {
        // Restarts the countdown at MinRecover minutes; RestarSegundos then rolls the fields down
        // digit by digit.
        Minutos = MinRecover;
        segundos1 = 0;
        segundos2 = 0.4f;
    }

    // Update is called once per frame
    void Update()
    {
        // Read every frame, so values saved by other scripts, such as a new max on level-up, show
        // at once.
        NºEnergia = PlayerPrefs.GetInt("EnergiaActual");

        MaxEnergia = PlayerPrefs.GetInt("MaxEnergia");


        // Negative energy, e.g. after spending Coste with too little left, is set back to 0 and
        // saved.
        if (NºEnergia <= 0)
        {
            NºEnergia = 0;
            PlayerPrefs.SetInt("EnergiaActual", NºEnergia);
        }
        //Si esta lleno de energia
        if (NºEnergia >= MaxEnergia)
        {
            // While energy is full, the countdown is held at its start, so the next spend begins a
            // fresh MinRecover period.
            RestaurarTempo();
            Temp.SetActive(false);
        }
        else if (NºEnergia <= MaxEnergia)
        {
            // Equality was caught above, so this branch runs only below the max, and the countdown
            // advances this frame.
            Temp.SetActive(true);
            RestarSegundos();
        }

        EnergiaText.text = NºEnergia + "/" + MaxEnergia;
    }

    /// <summary>
    /// The amount RestarEnergia takes and GanarEnergia gives.
    /// </summary>
    public int Coste;
    public void RestarEnergia()
    {
        // Timestamp of this change; Start reads it on the next launch to work out offline
        // recovery.
        PlayerPrefs.SetString("FechaGastoEnergia", DateTime.Now.ToString());
        Debug.Log("FechaGastoEnergia corectamente");

        NºEnergia -= Coste;

        EnergiaText.text = "Energia: " + NºEnergia + "/" + MaxEnergia;
        PlayerPrefs.SetInt("EnergiaActual", NºEnergia);

        //Guardar los minutos por energia
        EnergiaGastada = MaxEnergia - NºEnergia;
        // Minutes to refill what is missing; e.g. max 10, energy 7 and MinRecover 2 give 6.
        TiempoEstimadoMin = EnergiaGastada * MinRecover;
        PlayerPrefs.SetInt("TiempoTotalEstimadoMin", TiempoEstimadoMin);
        Debug.Log("Tiempo total estimado" + TiempoEstimadoMin);
    }

    //Codigo para sumar energia
    public void GanarEnergia()
    {
        PlayerPrefs.SetString("FechaGastoEnergia", DateTime.Now.ToString());
        Debug.Log("FechaGastoEnergia corectamente");

        NºEnergia += Coste;

        EnergiaText.text = "Energia: " + NºEnergia + "/" + MaxEnergia;
        PlayerPrefs.SetInt("EnergiaActual", NºEnergia);

        //Guardar los minutos por energia
        EnergiaGastada = MaxEnergia - NºEnergia;
        // If Coste lifts energy above the max, EnergiaGastada is negative, and so is the saved
        // estimate.
        TiempoEstimadoMin = EnergiaGastada * MinRecover;
        PlayerPrefs.SetInt("TiempoTotalEstimadoMin", TiempoEstimadoMin);
        Debug.Log("Tiempo total estimado" + TiempoEstimadoMin);
    }

    public void RestarSegundos()
    {
        segundos2 -= Time.deltaTime; //Como el update corre demasiado rapido utilizamos el time.deltatime

        // The countdown has finished: one point is added, the estimate drops by MinRecover, the
        // time is stamped and the countdown restarts.
        if (Minutos <= 0 && segundos1 <= 0 && segundos2 <= 0)
        {
            NºEnergia++;
            PlayerPrefs.SetInt("EnergiaActual", NºEnergia);

            EnergiaGastada = MaxEnergia - NºEnergia;
            TiempoEstimadoMin = EnergiaGastada * MinRecover;
            PlayerPrefs.SetInt("TiempoTotalEstimadoMin", TiempoEstimadoMin);
            PlayerPrefs.SetString("FechaGastoEnergia", DateTime.Now.ToString());
            Debug.Log("Tiempo total estimado" + TiempoEstimadoMin);
            RestaurarTempo();

        }

        // Borrowing: once both seconds fields are used up, Minutos drops by one and segundos1 is
        // set to 6. The check below then turns it into 5 and refills segundos2.
        if (segundos1 <= 0 && segundos2 <= 0)
        {
            Minutos--;
            segundos1 = 6;
            segundos2 = 0;
        }

        if (segundos2 <= 0)
        {
            segundos1--;
            segundos2 = 9.4f;
        }

        contador.text = "" + Minutos + ":" + segundos1 + "" + segundos2.ToString("f0");//esto es para quitar los decimales del visual
    }
}
