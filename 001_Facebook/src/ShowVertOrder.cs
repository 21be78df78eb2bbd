/*
 * Draws editor gizmo lines between mesh vertices in pairs (0 to 1, 2 to 3, and so on); an odd last
 * vertex is skipped.
 */
using UnityEngine;

public class ShowVertOrder : MonoBehaviour {

	
	void    OnDrawGizmos()
    {
        Vector3[] v = gameObject.GetComponent<MeshFilter>().sharedMesh.vertices;
        for (int i = 0; i < v.Length - 1; i+=2)
        {
            Gizmos.DrawLine(transform.TransformPoint(v[i]), transform.TransformPoint(v[i + 1]));
        }
    }
}
