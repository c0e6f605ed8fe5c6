using UnityEngine;
using System.Collections;
 
/// <summary>
/// Touch based ragdoll interaction.
/// </summary>
public class TouchFightController : MonoBehaviour
{
    /// <summary>
    /// When should impact end.
    /// </summary>
    float impactEndTime = 0;

    /// <summary>
    /// Impact target.
    /// </summary>
    Rigidbody impactTarget;

    /// <summary>
    /// Forces to add to impact.
    /// </summary>
    Vector3 impact;

    /// <summary>
    /// Force amount.
    /// </summary>
    public float forceToAdd = 2.0f;

    /// <summary>
    /// Impact time.
    /// </summary>
    public float impactTime = 0.25f;

    /// <summary>
    /// score to assign to player.
    /// </summary>
    public int score;

    /// <summary>
    /// Reference to the text containing the score
    /// </summary>
    public GameObject scoreTextTemplate;

    /// <summary>
    /// Reference to the camera that render the interaction.
    /// </summary>
    public Camera fightCamera;

    /// <summary>
    /// Layers that can be touched and get points.
    /// </summary>
    public LayerMask figthLayerMask;

    public GameObject root;
    public GameObject hipsL;
    public GameObject hipsR;
    public GameObject kneeL;
    public GameObject kneeR;
    public GameObject footL;
    public GameObject footR;
    public GameObject armL;
    public GameObject armR;
    public GameObject elbowL;
    public GameObject elbowR;
    public GameObject middleSpine;
    public GameObject head;

    public int headID = 0;

    private Animator anim;

    void Start()
    {
        Rigidbody[] array = GetComponentsInChildren<Rigidbody>();

        anim = GetComponent<Animator>();
    }
    
    void Update()
    {
        // On mobile, Unity reports a touch as mouse button 0 by default, so this also catches
        // taps.
        if(Input.GetMouseButtonDown(0))
        {
            Ray ray = fightCamera.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit = new RaycastHit();
            // Only colliders on figthLayerMask within 100 world units of the camera can be hit.
            if (Physics.Raycast(ray, out hit, 100, figthLayerMask))
            {
                // Ignores hits on other characters: the hit collider's hierarchy root must be this
                // object.
                if (hit.collider.transform.root.gameObject == gameObject)
                {
                    if (hit.collider.gameObject == head)
                    {
                        // headID defaults to 0, which is the only case SetAnimatorBoolean handles.
                        StartCoroutine(SetAnimatorBoolean(headID));
                    }
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            RagdollHelper ragdollHelper = GetComponent<RagdollHelper>();
            ragdollHelper.ragdolled = false;
        }
        // impactEndTime starts at 0, so until it is set later, the else branch resets ragdolled to
        // false every frame.
        if (Time.time < impactEndTime)
        {
            // The impulse is added once per frame during the window, so the total push grows with
            // the frame rate.
            impactTarget.AddForce(impact, ForceMode.Impulse);
        }
        else
        {
            RagdollHelper ragdollHelper = GetComponent<RagdollHelper>();
            ragdollHelper.ragdolled = false;
        }
    }

    /// <summary>
    /// Ids other than 0 finish at once and leave the animator unchanged.
    /// </summary>
    IEnumerator SetAnimatorBoolean(int _id)
    {
        switch(_id)
        {
            case 0:
                anim.SetBool("FaceHit", true);
                // Keeps FaceHit true for 0.2 s so the animator can pick up the transition before
                // the flag is cleared.
                yield return new WaitForSeconds(0.2f);
                anim.SetBool("FaceHit", false);
                break;
        }
    }
}
