/*
 * Lets a user step through the gesture templates stored under Resources/GestureSets, drawing the
 * current one with the LineRenderer and showing its name. Start loads every template and displays
 * the first one. Next and Previous move templateCount by one and redraw, and they leave the
 * display unchanged at either end of the list.
 */
using UnityEngine;
using UnityEngine.UI;
using PDollarGestureRecognizer;

public class GestureReader1 : MonoBehaviour {

    public PDollarGestureRecognizer.Gesture[] trainingSet;
    PDollarGestureRecognizer.Gesture candidate;
    PDollarGestureRecognizer.Point[] candidatePoints;
    public string gestureClass;
    bool isDrawing;
    Vector2 lastPoint;
    public LineRenderer lineRenderer;

    [SerializeField] float detectionThreshold = 0.2f;
    [SerializeField] bool gestureFoundDebugOn = true;

    int templateCount;
    public Text templateName;

    // Use this for initialization
    void Start () {
        templateCount = 0;
        isDrawing = false;
        UnityEngine.Object[] gesturesXml = Resources.LoadAll("GestureSets", typeof(TextAsset));
        trainingSet = new PDollarGestureRecognizer.Gesture[gesturesXml.Length];

        for (int i = 0; i < gesturesXml.Length; i++)
        {
            TextAsset gestureAsset = (TextAsset)gesturesXml[i];
            trainingSet[i] = GestureIO.ReadGesture(gestureAsset.text);
            // Logs the second point of each template, so every template is expected to hold at
            // least two points.
            Debug.Log("Saved point was: " + trainingSet[i].Points[1].X + ", " + trainingSet[i].Points[1].Y + ", "+ trainingSet[i].Points[1].StrokeID);

        }

            lineRenderer.SetVertexCount(trainingSet[templateCount].Points.Length);

            for (int i = 0; i < trainingSet[templateCount].Points.Length; i++)
            {
                // Template X and Y go straight into positions with z 0, so the line is drawn in
                // raw template coordinates.
                lineRenderer.SetPosition(i, new Vector3(trainingSet[templateCount].Points[i].X, trainingSet[templateCount].Points[i].Y));
            }

            templateName.text = trainingSet[templateCount].Name;
        
    }

    public void Next()
    {
        templateCount++;
        // Past the last template the increment is undone; with three templates, index 2 stays 2
        // and nothing is redrawn.
        if(templateCount > trainingSet.Length - 1)
        {
            templateCount--;
        }
        else
        {
            lineRenderer.SetVertexCount(trainingSet[templateCount].Points.Length);

            for (int i = 0; i < trainingSet[templateCount].Points.Length; i++)
            {
                lineRenderer.SetPosition(i, new Vector3(trainingSet[templateCount].Points[i].X, trainingSet[templateCount].Points[i].Y));
            }

            templateName.text = trainingSet[templateCount].Name;
        }
    }

    public void Previous()
    {
        templateCount--;
        // Below zero the index is reset to 0 without a redraw, since it can only go negative from
        // 0, where template 0 is already shown.
        if(templateCount < 0)
        {
            templateCount = 0;
        }
        else
        {
            lineRenderer.SetVertexCount(trainingSet[templateCount].Points.Length);

            for (int i = 0; i < trainingSet[templateCount].Points.Length; i++)
            {
                lineRenderer.SetPosition(i, new Vector3(trainingSet[templateCount].Points[i].X, trainingSet[templateCount].Points[i].Y));
            }

            templateName.text = trainingSet[templateCount].Name;
        }
    }
}
