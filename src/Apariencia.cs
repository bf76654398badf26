/*
 * Each frame, restyles the ship's flag and sail from the icon number saved in PlayerPrefs under
 * "NewIcon".
 */
using UnityEngine;

public class Apariencia : MonoBehaviour
{
    [Header("Nombre y Bandera")]
    
    public Material ColorBandera;
    public GameObject Vela;

    private int NºIcono;

    void Start()
    {
        
    }


    void Update()
    {
        // It re-reads every frame, so a newly saved choice takes effect on the next frame.
        NºIcono = PlayerPrefs.GetInt("NewIcon");
        if (NºIcono == 1)
        {
            // This changes the color on the assigned Material itself, so every renderer sharing
            // that material changes too.
            ColorBandera.color = Color.blue;
            Vela.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Sprites/IconPlayer/Icono1Mat");
        }
        if (NºIcono == 2)
        {
            ColorBandera.color = Color.green;
            Vela.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Sprites/IconPlayer/Icono1Mat");
        }
        if (NºIcono == 3)
        {
            ColorBandera.color = Color.red;
            Vela.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Sprites/IconPlayer/Icono1Mat");
        }
        if (NºIcono == 4)
        {
            ColorBandera.color = Color.black;
            Vela.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Sprites/IconPlayer/Icono1Mat");
        }
        // Values 1 to 4 differ only in flag color; 5 loads a different sail material, and any
        // other value leaves the current look unchanged.
        if (NºIcono == 5)
        {
            ColorBandera.color = Color.black;
            Vela.GetComponent<MeshRenderer>().material = Resources.Load<Material>("Sprites/IconPlayer/IconoMat 2");
        }
    }
}
