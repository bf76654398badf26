/*
 * Counts down from Tiempo while the static flag encender is set, then clears the flag. While the
 * flag is off, the timer resets to Tiempo each frame and Corona is shown.
 */
using UnityEngine;

public class TempoCoronas : MonoBehaviour
{
    /// <summary>
    /// Static, so any script can start the countdown, and every instance reads the same flag.
    /// </summary>
    public static bool encender;

    public GameObject Corona;

    [Header("Temporizador")]
    public float Tiempo = 10;
    public float TimeToRest;

    // Start is called before the first frame update
    void Start()
    {
        TimeToRest = Tiempo;
    }

    // Update is called once per frame
    void Update()
    {
        if (encender)
        {
            ActivandoTemporizador();
        }

        if (!encender)
        {
            TimeToRest = Tiempo;
            Corona.SetActive(true);
        }
    }

    void ActivandoTemporizador()
    {
        TimeToRest -= Time.deltaTime;

        if (TimeToRest <= 0)
        {
            Corona.SetActive(true);
            encender = false;
        }
    }
}
