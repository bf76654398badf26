using UnityEngine;

/// <summary>
/// Keeps this UI element's world rotation fixed while its parent rotates.
/// </summary>
public class UIDirectionControl : MonoBehaviour
{
    public bool m_UseRelativeRotation = true;       // toggle to use relative rotation instead of world rotation

    private Quaternion m_RelativeRotation;          // the parent's local rotation at the start of the scene


    private void Start()
    {
        // The parent's starting local rotation is stored once and later applied as this object's
        // world rotation, which matches only when the parent starts with no rotation from its own
        // ancestors.
        m_RelativeRotation = transform.parent.localRotation;
    }


    private void Update()
    {
        if (m_UseRelativeRotation)
            transform.rotation = m_RelativeRotation;
    }
}
