using UnityEngine;

public class DialogBubble : MonoBehaviour
{
    double m_ElapsedTime;
    bool m_Shown;

    /// <summary>
    /// LookAt aims forward at the camera; the 180° turn reverses it so the TextMesh reads front-on.
    /// </summary>
    void LookAtCamera()
    {
        transform.LookAt(Camera.main.transform.position, Vector3.up);
        transform.Rotate(new Vector3(0, 180, 0));
    }
    public void Show(string text)
    {
        gameObject.SetActive(true);
        m_Shown = true;
        GetComponent<TextMesh>().text = text;

        // Resetting the timer gives every Show a full 3 seconds, even if already visible.
        m_ElapsedTime = 0;
        LookAtCamera();
    }

    // Start is called before the first frame update; it hides a bubble not yet shown, as Show may come first
    void Start()
    {
        if (!m_Shown)
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        m_ElapsedTime += Time.deltaTime;

        if (m_ElapsedTime > 3)
        {
            gameObject.SetActive(false);
        }

        LookAtCamera();
    }
}
