/*
 * Spins 100 degrees per second about local Y, but only while the mesh is rendered.
 */
using UnityEngine;

public class RotationY : MonoBehaviour
{
    public MeshRenderer mesh;

    void Update()
    {
        if (mesh.isVisible)
        {
            transform.Rotate(new Vector3(0, 1, 0), 100 * Time.deltaTime);
        }
    }
}
