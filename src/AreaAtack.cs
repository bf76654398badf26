/*
 * Trigger zone around a creature: when a "Player"-tagged collider enters while the creature is not
 * stunned, it turns the creature toward this zone's angle and starts its attack.
 */
using UnityEngine;

public class AreaAtack : MonoBehaviour
{
    public SnakeController ScriptCriatura;
    public AreaControler ScrictControlerArea;
    public GameObject Criatura;
    public float Rotacion; 


    private void Start()
    {
        
    }

    
    private void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        
        if(ScriptCriatura.Aturdido == false && other.gameObject.tag == "Player")
        {
            

            // It first undoes the last rotation stored on the shared AreaControler, then applies
            // this zone's angle. Example: last 90, Rotacion 180 gives -90 then +180, ending 180
            // from the base facing.
            Criatura.transform.Rotate(0, -ScrictControlerArea.LastRotation, 0);
            Criatura.transform.Rotate(0, Rotacion, 0);
            // Saving the angle lets the next zone undo it, whichever zone fires next.
            ScrictControlerArea.LastRotation = Rotacion;
            ScriptCriatura.atacar();
            
            
        }
    }
}
