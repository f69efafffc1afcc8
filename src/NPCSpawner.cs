/*
 * Spawns one randomly chosen NPC template from the children of m_Prefabs at this spawner, raised
 * so it stands on the spawn point rather than sinking into it.
 */
using UnityEngine;

public class NPCSpawner : MonoBehaviour
{
    public GameObject m_Prefabs;

    static System.Random rand = new System.Random();

    // Start is called before the first frame update
    void Start()
    {
        // Spawners under an object named "Prefabs" are templates and must not spawn.
        if (Util.IsAPrefab(gameObject))
        {
            return;
        }
        if(rand == null)
        {
            rand = new System.Random();
        }
        NPC[] npcs = m_Prefabs.GetComponentsInChildren<NPC>();
        GameObject[] npcPrefabs = new GameObject[npcs.Length];
        for(int i=0; i<npcs.Length; i++)
        {
            npcPrefabs[i] = npcs[i].gameObject;
        }
        GameObject prefab = npcPrefabs[rand.Next(npcPrefabs.Length)];

        // Bounds start at the template's position and grow to enclose all its renderers; a height
        // of 2 raises the spawn by 1 unit.
        Bounds bounds = new Bounds(prefab.transform.position, Vector3.zero);
        foreach (Renderer renderer in prefab.GetComponentsInChildren<Renderer>())
        {
            bounds.Encapsulate(renderer.bounds);
        }
        Instantiate(prefab, 
            transform.position + new Vector3(0, bounds.size.y / 2.0f, 0),
            transform.rotation,
            transform.parent);
    }
}
