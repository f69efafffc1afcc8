using UnityEngine;

/// <summary>
/// Hides its object on the first frame, so it starts hidden in play.
/// </summary>
public class Autodeactivate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
