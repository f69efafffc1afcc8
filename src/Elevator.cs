/*
 * Moves a platform between its start position and a point travel_height above it, starting when
 * the player enters the trigger. Every elevator in the scene moves in lockstep: the one that
 * starts a trip becomes master and copies its direction, start time and delay to all others,
 * clearing their master flag. On arrival only the master goes on, pausing five seconds and
 * reversing; back at the start with the player gone, it stops.
 */
using System.Linq;
using UnityEngine;

public class Elevator : MonoBehaviour
{
    private bool moving = false;
    private Vector3 start_position, end_position;
    private Vector3 to;
    private Vector3 from;
    private float startTime;
    private float delay;
    private AudioSource elevator_music;

    // loop bit allows for elevators that do not return to their starting position
    private bool loop;
    private bool master = false;

    public Transform platform;
    public float travel_seconds = 10.0f;
    public float travel_height = 5.0f;

    // Start is called before the first frame update
    void Start()
    {
        start_position = platform.position;
        end_position = new Vector3(start_position.x, start_position.y + travel_height, start_position.z);
        elevator_music = platform.GetComponent<AudioSource>();
    }


    // Update is called once per frame
    void Update()
    {
        if (!moving)
        {
            return;
        }

        // Subtracting delay holds the platform still at first; with delay 5 and travel_seconds 10
        // it waits 5 s, then moves over the next 10 s.
        float elapsedTime = Time.time - startTime - delay;

        if (elapsedTime < 0)
        {
            return;
        }

        // Vector3.Lerp clamps the fraction to 1, so the platform ends exactly on the target and
        // the equality check below can succeed.
        platform.position = Vector3.Lerp(from, to, elapsedTime / travel_seconds);

        if (platform.position == to)
        {
            moving = false;
            if (to == start_position && !loop)
            {
                return;
            }
            // Non-master elevators return at once in toggle, so only the master starts the next
            // trip and resyncs the rest.
            toggle(5.0f);
        }
    }

    void toggle(float d)
    {
        // moving is changed to false/true in order to prevent a large number of unnecessary update functions being called
        if(!master)
        {
            return;
        }
        delay = d;
        // Direction is chosen from this elevator alone; every other platform is snapped to the
        // same end before moving.
        bool isBottom = platform.position == start_position;
        if (isBottom)
        {
            to = end_position;
            from = start_position;
        }
        else {
            to = start_position;
            from = end_position;
        }
        startTime = Time.time;

        var list = UnityEngine.Object.FindObjectsOfType<Elevator>();
        foreach(var elevator in list) {
            elevator.platform.position = isBottom ? elevator.start_position : elevator.end_position;
            elevator.to = isBottom ? elevator.end_position : elevator.start_position;
            elevator.from = isBottom ? elevator.start_position : elevator.end_position;
            elevator.startTime = startTime;
            elevator.delay = delay;
            elevator.moving = true;
            elevator.master = false;
        }
        master = true;
    }
    
    /// <summary>
    /// Entering also sets loop, so the elevator keeps cycling until the player leaves; a trigger
    /// during a trip only sets loop.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            loop = true;
            if (!elevator_music.isPlaying)
            {
                elevator_music.Play();
            }
            if (!moving)
            {
                master = true;
                toggle(0.0f);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            loop = false;
        }
    }
}
