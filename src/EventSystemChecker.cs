/*
 * Adds an EventSystem with a forced-active standalone input module in Awake when the scene has
 * none, so UI can get input.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemChecker : MonoBehaviour
{
    void Awake()
    {
        if (FindObjectOfType<EventSystem>() == false)
        {
            GameObject go = new GameObject("EventSystem");
            go.AddComponent<EventSystem>();
            go.AddComponent<StandaloneInputModule>().forceModuleActive = true;
        }
    }
}
