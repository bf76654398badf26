/*
 * Holds the last facing angle applied by any AreaAtack zone, shared between them.
 */
using UnityEngine;

public class AreaControler : MonoBehaviour
{
    public float LastRotation; 
    

    private void Start()
    {
        
    }


    private void Update()
    {
        
    }
}
