/*
 * Moves a family member along a NavMesh path to an assigned goal and acts on arrival. AssignGoal
 * sets the goal, destination and path. Each frame, Wayfind advances through the path corners and
 * Rotation turns toward the next target. Walk steps forward once the turn is within walkBegin
 * degrees, and PerformActivity runs once the member is docked and fully turned. On arrival the
 * hero starts dialogue and calls the other member over, at once or after a 10-second delay; anyone
 * reaching the house ends their part.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

public class FamilyClan : SentimentClan
{
    /// <summary>
    /// Seconds left before Caroline runs; set to 10 when the hero reaches a decaroline member.
    /// </summary>
    private float CarX;
    /// <summary>
    /// The decaroline member whose reach started CarX.
    /// </summary>
    private FamilyClan myCaroline;
    public GoalClan myGoal { get; private set; }
    public Vector3 myDestination { get; private set; }
    /// <summary>
    /// Set at the last path corner, or within 0.5 units of a family destination; Rotation calls
    /// PerformActivity only while it is true.
    /// </summary>
    public bool docked;
    private bool familyGoal;
    /// <summary>
    /// Makes PerformActivity act only once per accepted goal; AssignGoal clears it.
    /// </summary>
    private bool performed;
    public GoalClan[] myChores;
    public GoalClan[] myRecreationals;
    /// <summary>
    /// The (phase, index) of the schedule entry GameManager gave this member, passed back by
    /// DeassignChore.
    /// </summary>
    public Vector2 choreEx;

    protected NavMeshPath myPath;
    protected int myWaypoint;

    public float rotation;
    public float rotationWalk;
    public float rotationDialogue;
    /// <summary>
    /// Slerp progress; growing past 1 has no further effect because Quaternion.Slerp clamps its
    /// parameter.
    /// </summary>
    protected float rX;
    protected Quaternion quaternionOg;
    protected Quaternion quaternionDn;

    private NavMeshObstacle obstacle;
    public float mySpeed;
    /// <summary>
    /// Walk moves only when the angle to quaternionDn is at most this, so 30 lets walking start
    /// during the last 30 degrees of a turn.
    /// </summary>
    [Tooltip("Rotation angle to commence walking.")] public int walkBegin;

    // Animator & bools for animation
    public Animator myAnimator;
    private Vector3 positionOg;
    private bool onWalk;//Walking
    private bool onChore;//Chore w/ matching name
    private bool onRecreational;//Rec w/ matching name
    private bool phased;
    /// <summary>
    /// Once set, Update does nothing more for this member.
    /// </summary>
    private bool end;

    // Name string for changing animation on a per character basis
    public string name;

    protected override void Awake()
    {
    }

    // Start is called before the first frame update
    protected override void Start()
    {
    }

    // Update is called once per frame
    protected override void Update()
    {
        if (!end)
        {
            // Wayfind runs first so that a newly reached corner sets the target rotation before
            // Rotation and Walk use it.
            Wayfind();
            Rotation();
            Walk();
            DrawPath();

            if (myAnimator != null)
            {
                TriggerWalk();

                // Used for Animation purposes...
                myAnimator.SetBool(Common.IsWorking, onChore);
                myAnimator.SetBool(Common.IsRecreational, onRecreational);
            }

            // Happens once, in phase 2, for members other than the hero, making them family goals
            // again.
            if (!phased && GameManager.singleton.phase == 2 && this != HeroController.singleton)
            {
                disabled = false;
                goalGenus = GoalGenus.family;
                phased = true;
            }

            if (CarX > 0)
            {
                CarX -= Time.deltaTime;
                if (CarX <= 0)
                {
                    Caroline();
                }
            }
        }
    }

    public void Caroline()
    {
        // If the hero's current goal is still the member that started CarX, it walks to the hero,
        // releases its chore and is marked talking.
        SentimentClan sentiment = myGoal.GetComponent<SentimentClan>();
        if (sentiment != null && sentiment == myCaroline)
        {
            FamilyClan family = sentiment.GetComponent<FamilyClan>();
            family.AssignGoal(this, Vector3.zero);
            // New code so that character without destination AssignGoal to chore
            family.DeassignChore();

            family.meTalk = true;
        }
    }

    /// <summary>
    /// Refuses while this member is talking, or when the goal is the same non-Ground-layer object
    /// already targeted; repeated ground goals are accepted. The result tells GameManager whether a
    /// schedule entry took.
    /// </summary>
    public bool AssignGoal(GoalClan _goal, Vector3 _mouse)
    {
        bool accepted = true;

        if (meTalk)
        {
            accepted = false;
        }

        if (myGoal != null)
        {
            if (myGoal.gameObject.layer != LayerMask.NameToLayer(Common.Ground))
            {
                if (myGoal.GetInstanceID() == _goal.GetInstanceID())
                {
                    accepted = false;
                }
            }
        }

        if (accepted)
        {
            myGoal = _goal;
            myDestination = myGoal.DefineDestination(transform.position, _mouse);
            // Family targets switch Rotation to rotationDialogue and make Walk stop 0.5 units
            // short.
            familyGoal = myGoal.GetComponent<FamilyClan>() ? true : false;
            performed = false;

            AssignPath();
        }

        Debug.Log("Assigned "+_goal.name+" to "+name+". "+accepted);
        return accepted;
    }

    private void PerformActivity()
    {
        if (!performed)
        {
            // Reaching the house plays the door sound. The hero then loads scene 3, while any
            // other member is moved to the origin and stops updating.
            if (myGoal == HouseController.singleton)
            {
                //To act upon when home

                GameManager.singleton.Door();
                if (this == HeroController.singleton)
                {
                    SceneManager.LoadScene(3);
                }
                else
                {
                    transform.position = Vector3.zero;
                    end = true;
                }
            }

            // When the hero reaches a sentiment goal that is an ordinary family member, that
            // member is sent to the hero at once and its schedule entry freed. A decaroline member
            // is only remembered, and Caroline calls it 10 seconds later. Either way, the hero is
            // marked talking and the goal's next conversation starts.
            if (this == HeroController.singleton)
            {
                SentimentClan sentiment = myGoal.GetComponent<SentimentClan>();
                if (sentiment != null)
                {
                    FamilyClan target = sentiment.GetComponent<FamilyClan>();
                    if (target != null)
                    {
                        //To act upon if the gotten goal is represented by a family
                        if (!target.decaroline)
                        {
                            target.AssignGoal(this, Vector3.zero);

                            // New code so that character without destination AssignGoal to chore
                            target.DeassignChore();
                        }
                        else
                        {
                            CarX = 10f;
                            myCaroline = target;
                        }

                    }
                    
                    meTalk = true;
                    //Call dialogue group
                    sentiment.AssignConversation();

                }
            }

            //Enable animation back
            if (myChores != null && myChores.Length > 0)
            {
                // A matching chore or recreational goal swaps the walking flag for the matching
                // animation flag.
                foreach (ChoreController chore in myChores)
                {
                    if (chore == myGoal)
                    {
                        onWalk = false;
                        onChore = true;
                    }
                }
            }
            if (myRecreationals != null && myRecreationals.Length > 0)
            {
                foreach (ChoreController recreational in myRecreationals)
                {
                    if (recreational == myGoal)
                    {
                        onWalk = false;
                        onRecreational = true;
                    }
                }
            }

            performed = true;
        }
    }

    // This function should be called when your character's destination is null
    public void DeassignChore()
    {
        GameManager.singleton.DeassignChore(choreEx);
    }

    /// <summary>
    /// Clearing docked lets the new path be walked; a failed search leaves no corners, so Wayfind
    /// and Walk skip it.
    /// </summary>
    protected void AssignPath()
    {
        docked = false;

        myPath = new NavMeshPath();
        NavMesh.CalculatePath(transform.position, myDestination, -1, myPath);

        if (myPath != null && myPath.corners.Length > 0)
        {
            myWaypoint = 0;
            AssignRotation();
        }
    }

    protected void Wayfind()
    {
        // Walk snaps exactly onto a corner once it is within one step, which lets this equality
        // hold.
        if (!docked && myPath != null && myPath.corners.Length > 0 && transform.position == ComplyElevation(myPath.corners[myWaypoint]))
        {
            if (myWaypoint != myPath.corners.Length - 1)
            {
                myWaypoint++;
            }
            else
            {
                docked = true;
            }
            AssignRotation();
        }
    }

    protected void AssignRotation()
    {
        bool rotate = true;
        // Targets are flattened to this member's height, so it only turns about the vertical axis.
        Vector3 rotateTo = ComplyElevation(myPath.corners[myWaypoint]);
        if (docked)
        {
            // After docking the member faces the goal object, unless the goal is on the Ground
            // layer. In that case quaternionDn keeps its last value, and Rotation soon finds no
            // angle left to turn.
            if (myGoal.gameObject.layer != LayerMask.NameToLayer(Common.Ground))
            {
                rotateTo = ComplyElevation(myGoal.transform.position);
            }
            else
            {
                rotate = false;
            }
        }

        if (rotate)
        {
            quaternionOg = transform.rotation;
            quaternionDn = Quaternion.LookRotation(rotateTo - transform.position);
            rX = 0;
        }
    }

    protected void Rotation()
    {
        rotation = familyGoal ? rotationDialogue : rotationWalk;

        if (familyGoal && myGoal == HeroController.singleton)
        {
            onWalk = false;
            onChore = false;
            onRecreational = false;
        }

        // Example: with rotation 0.5, rX reaches 1 after half a second and the turn completes.
        if (Quaternion.Angle(transform.rotation, quaternionDn) != 0)
        {
            rX += Time.deltaTime / rotation;
            transform.rotation = Quaternion.Slerp(quaternionOg, quaternionDn, rX);
        }
		else if (docked)
        {
            PerformActivity();
        }
    }

    protected void Walk()
    {
        if (myPath != null && myPath.corners.Length > 0 && Quaternion.Angle(transform.rotation, quaternionDn) <= walkBegin)
        {
            bool walk = true;
            if (familyGoal)
            {
                // Family destinations end 0.5 units short, docking the member and turning it
                // toward the goal.
                float dX = (transform.position - myDestination).magnitude;
                if (dX < 0.5f)
                {
                    walk = false;
                    docked = true;
                    AssignRotation();
                }
            }

            if (walk)
            {
                Vector3 velocity = ComplyElevation(myPath.corners[myWaypoint]) - transform.position;
                // The step is mySpeed * deltaTime, e.g. 2 * 0.02 = 0.04; when the corner was
                // closer than that, the next lines snap onto it.
                transform.position = transform.position + velocity.normalized * mySpeed * Time.deltaTime;

                if (velocity.magnitude < mySpeed * Time.deltaTime)
                {
                    transform.position = ComplyElevation(myPath.corners[myWaypoint]);
                }
            }
            Elevate();
        }
    }

    protected void Elevate()
    {
        // Casts down from height 7 against the Ground layer only; ground above 7, or no hit at
        // all, leaves the height unchanged.
        Vector3 up = new Vector3(transform.position.x, 7.0f, transform.position.z);
        RaycastHit hit;
        if (Physics.Raycast(up, Vector3.down, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer(Common.Ground)))
        {
            transform.position = new Vector3(transform.position.x, hit.point.y, transform.position.z);
        }
    }

    protected void TriggerWalk()
    {
        onWalk = transform.position == positionOg ? false : true;
        myAnimator.SetBool(Common.IsWalking, onWalk);
        positionOg = transform.position;

        if (onWalk)
        {
            onChore = false;
            onRecreational = false;
        }

        if (!disabled)
        {
            // Unless disabled, a moving member reads as an invalid goal and a still one as a
            // family goal.
            goalGenus = onWalk ? GoalGenus.invalid : GoalGenus.family;
        }
    }

    protected Vector3 ComplyElevation(Vector3 _coordinate)
    {
        return new Vector3(_coordinate.x, transform.position.y, _coordinate.z);
    }

    protected void DrawPath()
    {
        if (myPath != null)
        {
            for (int waypoint = 0; waypoint < myPath.corners.Length - 1; waypoint++)
            {
                Debug.DrawLine(myPath.corners[waypoint], myPath.corners[waypoint+1], Color.red);
            }
        }
    }
}
