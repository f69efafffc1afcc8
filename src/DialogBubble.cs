using UnityEngine;

public class DialogBubble : MonoBehaviour
{
    double m_ElapsedTime;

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
        GetComponent<TextMesh>().text = text;

        // Resetting the timer gives every Show a full 3 seconds, even if already visible.
        m_ElapsedTime = 0;
        LookAtCamera();
    }

    // Start is called before the first frame update
    void Start()
    {
        gameObject.SetActive(false);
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
