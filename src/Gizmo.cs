using UnityEngine;

/// <summary>
/// Draws a wire sphere at this object in the scene view.
/// </summary>
public class Gizmo: MonoBehaviour
{
    public float gizmoSize = 0.5f;               // size of the sphere drawn in the scene view
    public Color gizmoColor = Color.yellow;      // color of the sphere



    void OnDrawGizmos()
    {
        Gizmos.color = gizmoColor;
        Gizmos.DrawWireSphere(transform.position, gizmoSize);
    }
}
