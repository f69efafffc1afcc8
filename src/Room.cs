/*
 * Builds the level around the player as they move. Each room computes its bounds at start, and
 * when the player enters them, every unconnected door gets a neighbor: an existing room found just
 * beyond the door, or a new copy of a random template placed so its matching door lines up. The
 * two doors are then linked both ways, so later entries skip them.
 */
using System;
using UnityEngine;

public class Room : MonoBehaviour
{
    public GameObject m_Player;
    public PrefabBuilder m_Prefabs;

    private bool m_CenterRoom = false;
    private Bounds m_Bounds;
    public bool disabled = false;

    /// <summary>
    /// Returns null when the room has no doors; with ties, the first door found wins.
    /// </summary>
    public Door GetClosestDoorTo(Vector3 pos)
    {
        Door result = null;
        float minDistance = float.MaxValue;
        foreach(Door door in GetComponentsInChildren<Door>())
        {
            float thisDist = Vector3.Distance(door.transform.position, pos);
            if(thisDist < minDistance)
            {
                result = door;
                minDistance = thisDist;
            }
        }
        return result;
    }

    /// <summary>
    /// A door counts as vertical when its vertical offset exceeds both horizontal ones.
    /// </summary>
    private static bool IsVerticalDoor(Vector3 offset)
    {
        return Math.Abs(offset.x) < Math.Abs(offset.y) && Math.Abs(offset.z) < Math.Abs(offset.y);
    }

    void LoadNeighbors()
    {
        foreach (Door door in GetComponentsInChildren<Door>())
        {
            if (door.connectedTo)
            {
                continue;
            }

            // The offset is snapped to its dominant horizontal axis; (0.8, 0.1, -0.6) becomes (1,
            // 0, 0), and ties go to x.
            Vector3 offset = door.transform.position - GetComponent<Room>().GetCenter();
            var offsetDirection = offset.normalized;
            offsetDirection.y = 0;
            if (Math.Abs(offsetDirection.z) > Math.Abs(offsetDirection.x))
            {
                offsetDirection.x = 0;
            }
            else
            {
                offsetDirection.z = 0;
            }
            offsetDirection = offsetDirection.normalized;

            Room[] rooms = FindObjectsOfType<Room>();
            GameObject objPrefab = m_Prefabs.GetRandomRoomAndDoor(offsetDirection).gameObject;
            // The chosen door's parent is taken as the template room to copy.
            GameObject prefab = objPrefab.transform.parent.gameObject;
            Vector3 prefabOffset = objPrefab.transform.position - prefab.GetComponent<Room>().GetCenter();

            Vector3 finalOffset;
            if (IsVerticalDoor(prefabOffset))
            {
                finalOffset = offset + prefabOffset;
                // Vertical doors stack the new room above or below, moved 10.5 units toward the
                // sign of the template door's height.
                finalOffset.y -= 7.0f * 1.5f * Math.Sign(prefabOffset.y);
            }
            else
            {
                // Subtracting the template door's horizontal offset makes its door land where this
                // room's door is.
                finalOffset = new Vector3(offset.x, 0, offset.z) - new Vector3(prefabOffset.x, 0, prefabOffset.z);
            }

            Room nextRoom = null;
            foreach (Room room in rooms)
            {
                if (room == this)
                {
                    continue;
                }
                // A point 0.5 up and 2 units beyond the door that falls inside another room's
                // bounds means a neighbor already exists.
                if (room.m_Bounds.Contains(door.transform.position + new Vector3(0, 0.5f, 0) + offsetDirection * 2.0f))
                {
                    nextRoom = room;
                    break;
                }
            }
            if (nextRoom == null)
            {
                nextRoom = Instantiate(prefab, transform.position + finalOffset, prefab.transform.rotation, m_Prefabs.transform.parent).GetComponent<Room>();
            }
            // Linking both doors stops either room from generating another neighbor at that
            // doorway.
            Door doorToConnect = nextRoom.GetClosestDoorTo(door.transform.position);
            doorToConnect.connectedTo = door;
            door.connectedTo = doorToConnect;
        }
    }

    public Vector3 GetCenter()
    {
        return m_Bounds.center;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Bounds are computed once, so a room moved later keeps its old bounds.
        m_Bounds = new Bounds(transform.position, Vector3.zero);
        foreach (Renderer renderer in GetComponentsInChildren<Renderer>())
        {
            m_Bounds.Encapsulate(renderer.bounds);
        }
    }

    // Update is called once per frame
    void Update()
    {
        bool isInsideBB = m_Bounds.Contains(m_Player.transform.position);
        // Neighbors load only on the frame the player enters, not on every frame spent inside.
        if (isInsideBB && !m_CenterRoom)
        {
            // Player just entered center room
            LoadNeighbors();
        }
        m_CenterRoom = isInsideBB;
    }
}
