using UnityEngine;

public class WaveControler : MonoBehaviour
{
   

    public float height;
    public float time;
    // Start is called before the first frame update
    void Start()
    {
        // MoveBy is relative, so the object bobs between its start and start plus height, one way
        // per time seconds, forever.
        iTween.MoveBy(this.gameObject, iTween.Hash(
            "y", height,
            "time", time,
            "looptype", "pingpong",
            "easetype", iTween.EaseType.easeInOutSine
       ));
       
    }

    // Update is called once per frame
    void Update()
    {

    }
}
