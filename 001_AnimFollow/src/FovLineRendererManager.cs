using UnityEngine;

/// <summary>
/// Component for the management of the character vision cone.
/// </summary>
public class FovLineRendererManager : MonoBehaviour {

    public LineRenderer fovLineRenderer;
    public Transform father;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The renderer needs at least two positions.
        fovLineRenderer.SetPosition(0, father.transform.position);
        // Uses father's forward axis, so the line turns with father's rotation.
        fovLineRenderer.SetPosition(1, father.transform.position + (father.transform.forward * 2));
   }
}
