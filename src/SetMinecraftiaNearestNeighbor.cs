using UnityEngine;

public class SetMinecraftiaNearestNeighbor : MonoBehaviour
{
    public Font m_Font;

    // Start is called before the first frame update
    void Start()
    {
        // Point filtering keeps the pixel font sharp instead of blurred when scaled.
        m_Font.material.mainTexture.filterMode = FilterMode.Point;
    }
}
