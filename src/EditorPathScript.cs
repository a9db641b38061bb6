using System.Collections.Generic;
using UnityEngine;


//Script connected to GetPath prefab
public class EditorPathScript : MonoBehaviour
{
    public Color rayColor = Color.white;
    public List<Transform> path_objs = new List<Transform>();
    /// <summary>
    /// GetComponentsInChildren also returns this object's own transform and nested children.
    /// Hierarchy order becomes waypoint order.
    /// </summary>
    private Transform[] tArray;


    // Use this for initialization
    void Start()
    {
        //Gets the waypoints that make up the path tool
        tArray = GetComponentsInChildren<Transform>();
        // Clearing first keeps waypoints set in the Inspector from being duplicated.
        path_objs.Clear();
        foreach (Transform t in tArray)
        {
            if (t != this.transform)
            {
                path_objs.Add(t);
            }
        }
    }

    /// <summary>
    /// Rebuilt on every gizmo draw, so waypoint edits show in the editor without entering play
    /// mode.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = rayColor;
        tArray = GetComponentsInChildren<Transform>();
        path_objs.Clear();
        foreach (Transform t in tArray)
        {
            if (t != this.transform)
            {
                path_objs.Add(t);
            }
        }

        //Draws lines between the way points
        for (int i = 0; i < path_objs.Count; i++)
        {
            Vector3 pos = path_objs[i].position;
            // The first waypoint only starts a segment and gets no sphere. Each later point gets a
            // line from its predecessor and a sphere of radius 0.3.
            if (i > 0)
            {
                Vector3 prev = path_objs[i - 1].position;
                Gizmos.DrawLine(prev, pos);
                Gizmos.DrawWireSphere(pos, 0.3f);
            }
        }
    }
}
