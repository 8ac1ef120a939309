/*
 * Drives three timed phases of chore assignments. Each frame it advances phaseClock and assigns
 * every due, unassigned entry in the current phase's schedule, retrying refused entries on later
 * frames. Phase 1 moves to 2 once dialogueCount reaches 4. Phase 2 moves to 3 after 90 seconds,
 * ringing the bell and making the house a sentiment goal.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    [System.Serializable]
    public class Schedule
    {
        public FamilyClan person;
        public ChoreController chore;
        public float time;
        /// <summary>
        /// True once the person accepted the chore; DeassignChore clears it so the entry is
        /// assigned again.
        /// </summary>
        [HideInInspector] public bool assigned;
    }

    public static GameManager singleton;

    private AudioSource sound;
    public AudioClip bell;
    public AudioClip door;

    public Schedule[] phase1;
    public Schedule[] phase2;
    public Schedule[] phase3;

    public int phase { get; private set; }
    public float phaseClock;
    public int dialogueCount;

    private void Awake()
    {
        singleton = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        sound = GetComponent<AudioSource>();
        phase = 1;
    }

    // Update is called once per frame
    void Update()
    {
        ExecuteSchedule();

        // Both transitions reset phaseClock, so schedule times count from the start of each phase.
        if (dialogueCount == 4 && phase < 2)
        {
            phase++;
            phaseClock = 0;
        }

        if (phase == 2 && phaseClock > 90)
        {
            phase++;
            phaseClock = 0;

            sound.PlayOneShot(bell);
            HouseController.singleton.goalGenus = GoalClan.GoalGenus.sentiment;
        }
    }

    private void ExecuteSchedule()
    {
        phaseClock += Time.deltaTime;

        Schedule[] schedule = phase1;
        if (phase == 2)
        {
            schedule = phase2;
        }

        if (phase == 3)
        {
            schedule = phase3;
        }

        if (schedule != null && schedule.Length > 0)
        {
            for (int index = 0; index < schedule.Length; index++)
            {
                if (phaseClock > schedule[index].time && !schedule[index].assigned)
                {
                    // The chore's destination goes in as the mouse point, which DefineDestination
                    // returns only for a ground-genus chore without access.
                    schedule[index].assigned = schedule[index].person.AssignGoal(schedule[index].chore, schedule[index].chore.DefineDestination(schedule[index].person.transform.position, Vector3.zero));
                    if (schedule[index].assigned)
                    {
                        // Records the entry, e.g. phase 2 index 3 as (2, 3), for DeassignChore.
                        schedule[index].person.choreEx = new Vector2(phase, index);
                        
                        Debug.Log("Game assigned [" + schedule[index].person + "] to [" + schedule[index].chore.gameObject.name + "].");
                    }

                }
            }
        }
    }

    /// <summary>
    /// The released entry's time has already passed, so it is assigned again on the next
    /// ExecuteSchedule run during that phase.
    /// </summary>
    public void DeassignChore(Vector2 _chore)
    {
        if (_chore.x == 1)
        {
            phase1[(int)_chore.y].assigned = false;
        }
        if (_chore.x == 2)
        {
            phase2[(int)_chore.y].assigned = false;
        }
        if (_chore.x == 3)
        {
            phase3[(int)_chore.y].assigned = false;
        }
    }

    public void Door()
    {
        sound.PlayOneShot(door);
    }
}
