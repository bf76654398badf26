/*
 * Respawn timer for a box object, driven by the static encender flag shared by every instance:
 * while set, it counts down and shows the box when time runs out.
 */
using UnityEngine;
using UnityEngine.UI;
public class cajaScript : MonoBehaviour
{
    /// <summary>
    /// Static, so raising it starts the countdown on all instances at once.
    /// </summary>
    public static bool encender;
    [Header("Temporizador")]
    public float Tiempo = 10; 
    public GameObject Caja;
    public float TimeToRest;
    private void Start()
    {
        TimeToRest = Tiempo;
    }
    private void Update()
    {
        
        if (encender)
        {
            ActivandoTemporizador();
        }
        if (encender == false)
        {
           
            // While idle, the timer is held at Tiempo and the box kept visible, so each new
            // countdown starts from the full time.
            TimeToRest = Tiempo;
            Caja.SetActive(true);
        }
    }


   void ActivandoTemporizador()
    {
       
        // Example: with Tiempo 10 the box reappears after about 10 seconds of frames, then the
        // flag is cleared.
        TimeToRest -= Time.deltaTime;
        if (TimeToRest <= 0)
        {
            Caja.SetActive(true);
            encender = false;
        }
    }
}
