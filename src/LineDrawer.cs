using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Class that allow drawing control lines for the fish
/// </summary>
public class LineDrawer : MonoBehaviour
{
    // Variables
    private LineRenderer line;

    private Vector3 mousePos;

    // Line material
    public Material material;

    /// <summary>
    /// Counts finished lines and is only used to give each new line object a distinct name.
    /// </summary>
    private int currLines;

    //An event for Unity that fires when a line is drawn.
    [Header("Event that fires when a control line has finished drawing")]
    public UnityEvent lineDrawnEvent;


    // Update is called once per frame
    private void Update()
    {
        // Drawing a line when trigerred by the mouse
        if (Input.GetMouseButtonDown(0))
        {
            // line is null between strokes. Each press creates a new LineRenderer, and finished
            // lines stay in the scene.
            if (line == null)
            {
                createLine();
            }
            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Forcing z to 0 keeps every point on the 2D play plane, whatever depth
            // ScreenToWorldPoint returns.
            mousePos.z = 0;
            line.SetPosition(0, mousePos);
            line.SetPosition(1, mousePos);
        }
        else if (Input.GetMouseButtonUp(0) && line)
        {
            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePos.z = 0;
            line.SetPosition(1, mousePos);
            //fire our 'line drawn' event.
            lineDrawnEvent.Invoke();
            // Listeners run before the reference is dropped. After this, the next press starts a
            // new object instead of moving this one.
            line = null;
            currLines++;
        }
        else if (Input.GetMouseButton(0) && line)
        {
            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePos.z = 0;
            line.SetPosition(1, mousePos);
        }
    }

    private void createLine()
    {
        line = new GameObject("controlLine" + currLines).AddComponent<LineRenderer>();
        line.tag = "controlLine";
        line.material = material;
        line.positionCount = 2;
        // Width stays 0.5 along the whole line.
        line.widthCurve = AnimationCurve.Linear(0f, 0.5f, 1f, 0.5f);
        line.useWorldSpace = true;
    }
}
