using UnityEngine;

//Script connects to the Fish prefab
public class GetPath : MonoBehaviour {
    public GameObject[] AllPaths;


    // Use this for initialization
    void Start()
    {
        //Gets all the paths with the PathContainer tag
        AllPaths = GameObject.FindGameObjectsWithTag("PathContainer");
        // The integer Random.Range excludes its maximum, so i runs from 0 to Length - 1. With no
        // PathContainer objects, i is 0 and the index below throws.
        int i = Random.Range(0, AllPaths.Length);

        //Picks a random path and moves to its position
        transform.position = AllPaths[i].transform.position;

        //Sets the path to that then sends a message to the MoveOnPath that will instert the defined path name into the path variable
        MoveOnPath cur = GetComponent<MoveOnPath>();
        // The name is set directly and also sent through SendMessage. The message needs a
        // SetPathName receiver on this object.
        cur.PathName = AllPaths[i].name;

        //Sends a message to MoveOnPath that sets the path chossen to the path option
        cur.SendMessage("SetPathName", AllPaths[i].name);

    }
}
