/*
 * Declares an empty OnDrawGizmos, so it draws nothing in the Scene view.
 */
using UnityEngine;

public class OnDrawGizmo : MonoBehaviour
{
    private void OnDrawGizmos()
    {
    }
}
