using UnityEngine;

public class Rotator : MonoBehaviour
{
    public float m_Speed = 100.0f;

    // Update is called once per frame
    void Update()
    {
        // Scaled by deltaTime, so m_Speed is degrees per second whatever the frame rate.
        transform.Rotate(0, m_Speed * Time.deltaTime, 0);
    }
}
