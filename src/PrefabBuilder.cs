/*
 * Picks an enabled room template and a random quarter-turn yaw, then returns one of its doors that
 * faces back along a given direction. Room uses this to choose which room to attach at an open
 * door.
 */
using System.Collections.Generic;
using UnityEngine;

using System;
using System.Linq;

public class PrefabBuilder : MonoBehaviour
{
    public GameObject m_PrefabsRoot;

    System.Random rand = new System.Random();

    public Door GetRandomRoomAndDoor(Vector3 direction)
    {
        var rooms = m_PrefabsRoot.GetComponentsInChildren<Room>().Where(r => !r.disabled).ToArray();
        while (true)
        {
            GameObject obj = rooms[rand.Next(rooms.Length)].gameObject;
            // The rotation is applied to the template itself, so it persists for later picks and
            // copies.
            obj.transform.localEulerAngles = new Vector3(0, 90 * rand.Next(4), 0);

            List<Door> list = new List<Door>();
            var doors = obj.GetComponentsInChildren<Door>();
            foreach (Door door in doors)
            {
                Vector3 offset = door.transform.position - obj.GetComponent<Room>().GetCenter();
                var offsetDirection = offset.normalized;
                // A dot product above 0.5 keeps doors within 60 degrees of the opposite of
                // direction; if none qualify, another room and rotation are tried.
                if (Vector3.Dot(offsetDirection, -direction) > 0.5f)
                {
                    list.Add(door);
                }
            }

            if (list.Count == 0)
            {
                continue;
            }
            return list[rand.Next(list.Count)];
        }
    }
}
