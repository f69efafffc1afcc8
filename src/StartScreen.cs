using UnityEngine;
using UnityEngine.SceneManagement;

public class StartScreen : MonoBehaviour
{
    public AudioSource startSound;

    private bool isStarting;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Once started, the object spins 10° per frame until the start sound ends, then the scene
        // loads.
        if (isStarting) {
            if (!startSound.isPlaying)
            {
                SceneManager.LoadScene("scene");
            }
            transform.Rotate(0, 0, 10);
            return;
        }
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            startSound.Play();
            isStarting = true;
        }

    }
}
