using UnityEngine;

public class PanCamera : MonoBehaviour {


    //Time delay for when the game starts
    public float waitBeforePan;

    //Affects thespeed of the camera pan
    public float PanningSpeed;

    //Start position of the camea pan
    public GameObject CameraAnchor;

    //End position of the camera pan
    public GameObject CameraAnchor2;


    /// <summary>
    /// Once gameWon sets this, nothing resets it. The start pan stops and only the end pan runs.
    /// </summary>
    private bool GameWon;


    // Update is called once per frame
    void Update () {

        //Pans the camera to the start position
        if (Time.timeSinceLevelLoad > waitBeforePan && !GameWon && transform.position != CameraAnchor.GetComponent<Transform>().position)
        {
            // Each frame moves a fraction of the remaining gap, easing in. For example, speed 2 at
            // 60 fps covers about 3.3% per frame. Unity's Vector3 != compares with a small
            // tolerance, so panning stops near the anchor.
            transform.position = Vector3.Slerp(transform.position, CameraAnchor.GetComponent<Transform>().position, Time.deltaTime * PanningSpeed);      
        }

        //Pans the camera to the end position
        if (GameWon && transform.position != CameraAnchor2.GetComponent<Transform>().position) 
        {
            transform.position = Vector3.Slerp(transform.position, CameraAnchor2.GetComponent<Transform>().position, Time.deltaTime * PanningSpeed);
        }

    }


    //Pan the camera when game is won
    public void gameWon() 
    {
        GameWon = true;
    }


}
