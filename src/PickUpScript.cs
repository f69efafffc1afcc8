/*
 * Lets the player hold the left mouse button to grab a light physics object in front of FromWhere,
 * or to talk to an NPC. Update samples the button and LateUpdate acts on it. A held object is
 * parented to FromWhere's first child and made kinematic, then gets its physics back and is
 * unparented when the button is released.
 */
using UnityEngine;

public class PickUpScript : MonoBehaviour
{
    bool m_Hold = false;
    public float Distance = 5f;
    public Transform FromWhere;
    public LayerMask PickUpLayerMask;

    GameObject m_PickedUpObject = null;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        m_Hold = Input.GetMouseButton(0);
    }

    void LateUpdate()
    {
        // While holding, no new raycast is made, so only one object is held.
        if (m_Hold && m_PickedUpObject != null)
        {
            // We are already holding something
            return;
        }
        
        // On release, gravity and dynamics return and the object is detached so it falls freely.
        if (!m_Hold && m_PickedUpObject != null)
        {
            // We dropped something
            m_PickedUpObject.GetComponent<Rigidbody>().useGravity = true;
            m_PickedUpObject.GetComponent<Rigidbody>().isKinematic = false;
            m_PickedUpObject.transform.SetParent(null);
            m_PickedUpObject = null;
        }

        if (!m_Hold)
        {
            // We are not holding mouse button
            return;
        }

        // Attempt to pickup item
        RaycastHit rayHit;

        // The ray direction is the sum of the forward vectors of FromWhere and its first child,
        // pointing between the two.
        Vector3 forwardVector = FromWhere.TransformDirection(Vector3.forward);
        forwardVector += FromWhere.GetChild(0).TransformDirection(Vector3.forward);

        if (!Physics.Raycast(FromWhere.position, forwardVector, out rayHit, Distance, PickUpLayerMask))
        {
            return;
        }
        GameObject currentHit = rayHit.collider.gameObject;
        if (currentHit)
        {
            // Nothing is stored for an NPC, so while the button stays on one, Interact repeats
            // each frame.
            if (currentHit.GetComponent<NPC>())
            {
                NPC npc = currentHit.GetComponent<NPC>();
                npc.Interact();
            }
            else if (rayHit.rigidbody && !rayHit.rigidbody.isKinematic && rayHit.rigidbody.mass < 20)
            {
                m_PickedUpObject = rayHit.collider.gameObject;
                m_PickedUpObject.GetComponent<Transform>().SetParent(FromWhere.GetChild(0));
                m_PickedUpObject.GetComponent<Rigidbody>().useGravity = false;
                m_PickedUpObject.GetComponent<Rigidbody>().isKinematic = true;
            }
        }
    }
}
