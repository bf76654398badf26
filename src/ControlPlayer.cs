using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace Com.ValdaZo.PirateKings
{
    /// <summary>
    /// The player's ship: its full health, the cannon that fires on the "Fire" button, and the
    /// crates and crowns it collects.
    /// </summary>
    public class ControlPlayer : MonoBehaviour
    {
        //Vida total del barco
        public float live = 1000;

        [Header("Disparo")]
        public GameObject Bullet;
        public Transform Canon;

        void Update()
        {
            if (CrossPlatformInputManager.GetButtonDown("Fire"))
            {
                // The bullet is placed on the cannon as SeleccionarBarco places its boat.
                GameObject Bala = Instantiate(Bullet);
                Bala.transform.position = Canon.position;
                Bala.transform.rotation = Canon.rotation;
            }
        }

        /// <summary>
        /// A collected crate or crown is hidden and its timer started; the timer shows it again.
        /// </summary>
        void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "Caja")
            {
                other.gameObject.SetActive(false);
                cajaScript.encender = true;
            }

            if (other.gameObject.tag == "Corona")
            {
                other.gameObject.SetActive(false);
                TempoCoronas.encender = true;
            }
        }
    }
}
