/*
 * Turns a finished stroke of screen points into either a tap or a recognized symbol, then applies
 * that symbol to the scene. readGesture is the entry point. Short strokes raise OnTap, which
 * reaches TapFire through the handler added in Awake. Longer strokes are classified against
 * templates loaded from Resources in Start, and the result is matched against visible enemies,
 * projectiles, symbol triggers and the tunnel disciple UI. The last candidate and class stay in
 * fields, so OnGUI can display them and createTemplate can save the stroke as a new template.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using PDollarGestureRecognizer;
using System;

public class GestureReader : MonoBehaviour
{
    public delegate void OnSymbolPass();
    public delegate void OnSymbolFail();
    public delegate void OnTapDetected();

    public event OnSymbolPass OnPass;
    public event OnSymbolFail OnFail;
    public event OnTapDetected OnTap;

    /// <summary>
    /// Filled once in Start from every TextAsset under Resources/GestureSets; templates saved later
    /// are only picked up by a new Start.
    /// </summary>
    PDollarGestureRecognizer.Gesture[] trainingSet;
    PDollarGestureRecognizer.Gesture candidate;
    PDollarGestureRecognizer.Point[] candidatePoints;
    /// <summary>
    /// Holds the last classification result, a template name or "failed", which readGesture
    /// compares against every symbol name.
    /// </summary>
    public string gestureClass;
    bool isDrawing;
    Vector2 lastPoint;

    /// <summary>
    /// Upper bound on the best match score from PointCloudRecognizer.Classify; a score above it
    /// becomes "failed".
    /// </summary>
    [SerializeField] float detectionThreshold = 0.2f;
    [SerializeField] bool gestureFoundDebugOn = true;

    void Start()
    {
        isDrawing = false;
        UnityEngine.Object[] gesturesXml = Resources.LoadAll("GestureSets", typeof(TextAsset));
        trainingSet = new PDollarGestureRecognizer.Gesture[gesturesXml.Length];

        for (int i = 0; i < gesturesXml.Length; i++)
        {
            TextAsset gestureAsset = (TextAsset)gesturesXml[i];
            trainingSet[i] = GestureIO.ReadGesture(gestureAsset.text);
        }
    }

    // Use this for initialization
    void Awake()
    {
        // Subscribing here, before any readGesture call, keeps the events non-null when they are
        // raised.
        OnPass += onPass;
        OnFail += onFail;
        OnTap += onTap;
    }

    /// <summary>
    /// Strokes of fewer than six points count as taps and fire at the last point; longer strokes
    /// are classified and then dispatched.
    /// </summary>
    public void readGesture(List<Vector2> potentialGesture)
    {
        int pointCount = potentialGesture.Count;

        //if it's only a few points, throw tap event
        if (pointCount < 6)
        {
            lastPoint = potentialGesture[pointCount - 1];
            OnTap();
        }
        else // gesture reading
        {
            // Create a new array for points
            candidatePoints = new PDollarGestureRecognizer.Point[pointCount];

            // Create our candidate
            for (int i = 0; i < pointCount; i++)
            {
                Vector2 curPoint = potentialGesture[i];
                // Coordinates are truncated to whole numbers and every point gets stroke ID 1, so
                // the candidate is always treated as a single stroke.
                candidatePoints[i] = new PDollarGestureRecognizer.Point((int)curPoint.x, (int)curPoint.y, 1);
            }

            candidate = new PDollarGestureRecognizer.Gesture(candidatePoints, string.Empty);
            gestureClass = PointCloudRecognizer.Classify(candidate, trainingSet, detectionThreshold);

			// From here on, OnGUI shows the result box on every frame while gestureFoundDebugOn is
			// set.
			isDrawing = true;

            Debug.Log(gestureClass);

            // Classify returns "failed" when the best distance exceeds detectionThreshold.
            if (gestureClass != null && gestureClass != "failed")
            {
                OnPass();
            }
            else
            {
                OnFail();
            }

            //anti-gesture - enemy
            GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");

            foreach (GameObject enemy in enemies)
            {
                SymbolController[] enemySymbolControllers = enemy.GetComponentsInChildren<SymbolController>();

                // Only the first SpriteRenderer found under the enemy decides visibility, so an
                // off-screen enemy ignores a matching symbol.
                if (enemy.GetComponentInChildren<SpriteRenderer>().isVisible)
                {
                    foreach (SymbolController symbolController in enemySymbolControllers)
                    {
                        if (symbolController != null && gestureClass.Equals(symbolController.symbolName))
                        {
                            symbolController.hitSymbol(gestureClass);
                        }
                    }
                }
            }

            //normal enemy projectile
            GameObject[] enemyProjectiles = GameObject.FindGameObjectsWithTag("projectile");

            foreach (GameObject projectile in enemyProjectiles)
            {
                SymbolController[] enemySymbolControllers = projectile.GetComponentsInChildren<SymbolController>();

                if (projectile.GetComponentInChildren<SpriteRenderer>().isVisible)
                {
                    foreach (SymbolController symbolController in enemySymbolControllers)
                    {
                        if (symbolController != null && gestureClass.Equals(symbolController.symbolName))
                        {
                            symbolController.hitSymbol(gestureClass);
                        }
                    }
                }
            }

            //check seq symbol triggers
            GameObject[] symbolTriggers = GameObject.FindGameObjectsWithTag("Symbol Trigger");

            foreach (GameObject symbol in symbolTriggers)
            {
                SymbolTrigger symbolTrigger = symbol.GetComponent<SymbolTrigger>();
                // Hidden triggers are skipped, so a symbol that is not shown cannot be answered.
                if (symbolTrigger != null && !symbolTrigger.hideSymbol && gestureClass.Equals(symbolTrigger.symbolName))
                {
                    symbolTrigger.hitSymbol();
                    // One stroke answers one prompt: the next trigger may show the same symbol.
                    break;
                }
            }

            GameObject tunnelDiscipleUIObj = GameObject.FindWithTag("tunnel disciple ui");
            // A missing UI object leaves tunnelDiscipleUI null, and the check below then does
            // nothing.
            TunnelDiscipleUI tunnelDiscipleUI = (tunnelDiscipleUIObj == null) ? null : tunnelDiscipleUIObj.GetComponent<TunnelDiscipleUI>();

            //tunnel disciple breaks free, plays animation
             if (tunnelDiscipleUI != null && tunnelDiscipleUI.IsSymbolActive && gestureClass.Equals(tunnelDiscipleUI.SymbolName))
            {
                tunnelDiscipleUI.DeathBegin();
            }

        }
        
    }

    private void onPass()
    {

    }

    private void onFail()
    {

    }

    private void onTap()
    {
        // TapFire must sit on the same GameObject, since it is fetched here on each tap.
        GetComponent<TapFire>().fireTap(lastPoint);
    }

    void OnGUI()
    {
        if (isDrawing && gestureFoundDebugOn)
        {
            GUI.Box(new Rect(100, 100, 250, 50), gestureClass);
        }
    }

    public void createTemplate(string gestureName)
    {
        if (candidatePoints != null)
        {
            // The tick count appended to the name keeps repeated saves of one gesture from sharing
            // a file.
            string fileName = Application.dataPath + "/Resources/GestureSets/" + gestureName + DateTime.Now.Ticks + ".xml";
            GestureIO.WriteGesture(candidatePoints, gestureName, fileName);
        }
    }

    public void createTemplate()
    {
        if (candidatePoints != null)
        {
            // Takes the template name from the text of a scene object named "InputField";
            // otherwise it works like the overload above.
            string gestureName = GameObject.Find("InputField").GetComponent<InputField>().text;
            string fileName = Application.dataPath + "/Resources/GestureSets/" + gestureName + DateTime.Now.Ticks + ".xml";
            GestureIO.WriteGesture(candidatePoints, gestureName, fileName);
        }
    }

    void onDestroy()
    {
        OnPass -= onPass;
        OnFail -= onFail;
        OnTap -= onTap;
    }

}
