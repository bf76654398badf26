/*
 * Tracks a networked player's health and shows it on a UI slider whose fill colour blends between
 * ZeroHealthColor and FullHealthColor. Only the owning client detects hits in OnTriggerEnter, and
 * it then calls RecibiendoDaño on every client by Photon RPC. OnPhotonSerializeView streams
 * SaludActual from the writing side to the others. Maximum health is S_ControlPlayer.live, or 1000
 * when that reference is null, and ControlSlider uses the same maximum to colour the bar.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;
using Photon.Realtime;
using Com.ValdaZo.PirateKings;


public class VidaPlayer : MonoBehaviourPun, IPunObservable
{
    public float SaludActual = 100f;
    public ControlPlayer S_ControlPlayer;

    [Header("Barra de Vida")]
    public Slider Slider;
    public Image FillImage;
    public Color FullHealthColor = Color.green;
    public Color ZeroHealthColor = Color.red;

    public bool HeMuerto;

    int CantidadDaño = 10;
    public ControlEscenario EscScrip;


    private void Start()
    {
          Slider.maxValue = S_ControlPlayer.live;
          SaludActual = S_ControlPlayer.live;

          Debug.Log("La salud actual es de " + SaludActual);
          ControlSlider();
    }


    void OnEnable()
    {

        if(S_ControlPlayer != null)
        {
            Slider.maxValue = S_ControlPlayer.live;
            SaludActual = S_ControlPlayer.live;
        }
        else
        {
            Slider.maxValue = 1000;
        }


        // Replaces the value set above with the slider maximum, so health is full after every
        // enable.
        SaludActual = Slider.maxValue;
        ControlSlider();

    }



    private void Update()
    {
        // Looked up again every frame, so EscScrip follows whichever ControlEscenario parent the
        // object has at the moment.
        EscScrip = GetComponentInParent<ControlEscenario>();
    }

    /// <summary>
    /// Runs on every client. Each call subtracts CantidadDaño (30 for serpent fire, else 10), sets
    /// it back to 10 and clamps at zero, and reaching zero sets HeMuerto.
    /// </summary>
    [PunRPC]
    public void RecibiendoDaño()
    {
        SaludActual -= CantidadDaño;
        CantidadDaño = 10;
        
        Debug.Log("La SaludActual del personaje es de..." +SaludActual);

        ControlSlider();

        if (SaludActual <= 0f)
        {
            SaludActual = 0f;
            if (SaludActual == 0)
            {
                HeMuerto = true;
            }

        }

    }


    void ControlSlider()
    {
        if (S_ControlPlayer != null)
        {
            Slider.value = SaludActual;

            // The health ratio picks the colour: with live = 100 and SaludActual = 40, the fill is
            // 40% of the way from ZeroHealthColor to FullHealthColor.
            FillImage.color = Color.Lerp(ZeroHealthColor, FullHealthColor, SaludActual / S_ControlPlayer.live);
            return;
        }


        if (S_ControlPlayer == null)
        {
            Slider.value = SaludActual;
            FillImage.color = Color.Lerp(ZeroHealthColor, FullHealthColor, SaludActual / 1000);
        }

    }


    private void OnTriggerEnter(Collider other)
    {
       

        // Non-owners return here, so each hit sends one RPC instead of one per client.
        if (photonView.IsMine == false)
        {
            return;

        }

        if (other.gameObject.tag == ("Shell"))
        {
            Debug.Log("Recibiendo daño" + CantidadDaño);

            photonView.RPC("RecibiendoDaño", RpcTarget.All);

        }

        
        if(other.gameObject.tag == ("FuegoSerpiente"))
        {
            CantidadDaño = 30;
            Debug.Log("Recibiendo daño" + CantidadDaño);

            photonView.RPC("RecibiendoDaño", RpcTarget.All);


        }

    }


    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.IsWriting)
        {
            stream.SendNext(SaludActual);

        }
        else
        {
            // The read order has to match the write side, which sends a single float.
            this.SaludActual = (float)stream.ReceiveNext();

        }
    }


}
