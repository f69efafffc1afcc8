/*
 * Shows a random line from m_Dialog in a speech bubble above the NPC when Interact is called.
 */
using System;
using UnityEngine;

public class NPC : MonoBehaviour
{
    public DialogBubble m_DialogBubblePrefab;
    public string[] m_Dialog;

    private DialogBubble m_DialogBubble;
    private System.Random rand = new System.Random();

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Interact()
    {
        // The bubble is created once and reused, then moved 3 units above the NPC on each call.
        if (m_DialogBubble == null)
        {
            m_DialogBubble = Instantiate(m_DialogBubblePrefab.gameObject, Vector3.zero, Quaternion.identity).GetComponent<DialogBubble>();
        }
        m_DialogBubble.transform.position = transform.position + new Vector3(0,3,0);
        m_DialogBubble.Show(m_Dialog[rand.Next(m_Dialog.Length)]);
    }
}
