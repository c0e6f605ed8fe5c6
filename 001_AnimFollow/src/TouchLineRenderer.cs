using UnityEngine;
  
/// <summary>
/// Draw a lineRenderer on screen.
/// </summary>  
public class TouchLineRenderer : MonoBehaviour {
    LineRenderer lineRenderer;
  
    Vector3[] linePoints = new Vector3[0];
    
    //Use this for initialization
	void Start () {
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.SetWidth(0.2f, 0.2f);
	}
	
	// Update is called once per frame
	void Update () {
        // linePoints becomes null after a release, so both null and empty clear the line.
        if (linePoints != null && linePoints.Length > 0)
        {
            lineRenderer.SetVertexCount(linePoints.Length);
            for (int i = 0; i < linePoints.Length; i++)
            {
                lineRenderer.SetPosition(i, linePoints[i]);
            }
        }
        else
            lineRenderer.SetVertexCount(0);
        //if the touch is single. Multitouch is not supported
        if (Input.touchCount == 1)
        {
            //New touch, start sampling points
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // Samples every 0.1 s, with the first sample 0.1 s after the touch begins.
                InvokeRepeating("AddPoint", 0.1f, 0.1f);
            }
        }
        else
        {
            //we release, so we reset the points
            this.CancelInvoke();
            // Any touch count other than one cancels every pending invoke on this component, not
            // just AddPoint.
            linePoints = null;
        }
    }

    void AddPoint()
    {
        //if the array hasn't been initiatied we simply create it otherwise we copy the point in it
        Vector3[] newPos;
        if (linePoints == null)
        {
            newPos = new Vector3[1];
        }
        else
        {
            // The array is one slot longer, with earlier points copied at the same indices.
            newPos = new Vector3[linePoints.Length + 1];
            //copy all previous touches
            for (int i = 0; i < linePoints.Length; i++)
            {
                newPos[i] = linePoints[i];
            }            
        }
        Vector3 touchPosition = (Vector3)Input.GetTouch(0).position;
        touchPosition.z = 10f;
        newPos[newPos.Length - 1] = Camera.main.ScreenToWorldPoint(touchPosition);
        linePoints = newPos;
    }
}
