using UnityEngine;

namespace Com.ValdaZo.PirateKings
{
    /// <summary>
    /// Root object of the battle; VidaPlayer looks it up among its parents.
    /// </summary>
    public class ControlEscenario : MonoBehaviour
    {
    }
}
