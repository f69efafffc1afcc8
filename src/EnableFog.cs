using UnityEngine;

/// <summary>
/// Turns on fog; colour and density come from the scene's lighting settings.
/// </summary>
public class EnableFog : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        RenderSettings.fog = true;
    }
}
