using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Boss creature: it is stunned every time its health falls by Valor below the last threshold, and
/// its root object is destroyed at zero health.
/// </summary>
public class SnakeController : MonoBehaviour
{
    public GameObject LanzarFuego;
    public float Valor = 100;

    public VidaPlayer Life;
    public bool Aturdido;

    Animator animator;

    public float MaxLife;

    public AudioSource AudioEfect;

    public float RequisitoLifeAturdir;

    public GameObject AlertaTexto;

    public GameObject Padre;


    // Start is called before the first frame update
    void Start()
    {
        AlertaTexto.SetActive(false);

        animator = GetComponent<Animator>();
        DesactivarFuego();
        // MaxLife is fixed here and overrides the Inspector value; with Valor 100 the first stun
        // is at 900.
        MaxLife = 1000;

        //Le bajamos 100 a la vida actual y le decimos que este sea el valor a partir del cual aturdimos
        RequisitoLifeAturdir = MaxLife - Valor;

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            animator.SetBool("AtackFire", true);
        }


        // Skipped while stunned, so one stun starts one WakeUpSnake, which sets the next threshold.
        if (!Aturdido && RequisitoLifeAturdir >= Life.SaludActual)
        {
            AturdiendoCriatura();
        }

        if (Life.SaludActual <= 0)
        {
            // Padre is destroyed rather than this object so that the whole creature disappears.
            Destroy(Padre);
        }
    }



    public void AturdiendoCriatura()
    {
        animator.SetBool("AturdidoAnim", true);
        Aturdido = true;
        StartCoroutine("WakeUpSnake");
        
        AlertaTexto.SetActive(true);
    }

    /// <summary>
    /// After 10 seconds the next threshold is set to Valor below the current health, for example
    /// health 850 gives 750.
    /// </summary>
    IEnumerator WakeUpSnake()
    {
        //Esperar 10 Sg Aturdido
        yield return new WaitForSeconds(10);

        AlertaTexto.SetActive(false);
        animator.SetBool("AturdidoAnim", false);

        //Le bajamos 100 a la vida actual y le volvemos a decir que este sea el valor a partir del cual aturdimos
        RequisitoLifeAturdir = Life.SaludActual - Valor;
        Aturdido = false;
    }

    public void ActivarFuego()
    {
        LanzarFuego.SetActive(true);
        AudioEfect.Play();
    }

    public void DesactivarFuego()
    {
        LanzarFuego.SetActive(false);
        animator.SetBool("AtackFire", false);
    }

    public void atacar()
    {
        animator.SetBool("AtackFire", true);
    }
}
