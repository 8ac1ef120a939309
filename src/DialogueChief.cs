using UnityEngine;

public class DialogueChief : MonoBehaviour
{
    public static DialogueChief singleton;

    public Color shade;
    public float fadeTime;
    public float suspendTime;

    private SentimentClan myChat;
    private Conversation[] myConversation = new Conversation[0];
    private int rX;
    private bool talking;
    /// <summary>
    /// Counts down after a conversation ends. At zero, the partner's meTalk is cleared.
    /// </summary>
    private float dX;

    public DialogueController bubbleFm;
    public DialogueController bubbleSm;
    public Vector3 bubbleL;
    public Vector3 bubbleR;

    private void Awake()
    {
        singleton = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, but a remark is shown only when no bubble is active. The bubble calls
        // NextRemark once it has faded out.
        if (myConversation != null && myConversation.Length > 0)
        {
            Talk();
        }

        if (dX > 0)
        {
            if (myChat != null)
            {
                dX -= Time.deltaTime;
                if (dX <= 0)
                {
                    myChat.meTalk = false;
                }
            }
        }
    }

    public void AssignConversation(SentimentClan _sentiment, Conversation[] _conversation)
    {
        myChat = _sentiment;
        myConversation = _conversation;

        // Only the partner bubble is re-anchored; bubbleFm keeps its own agent.
        bubbleSm.agent = myChat;

        // A new conversation replaces any running one and restarts at its first remark. While a remark
        // is still shown, it starts one before, as that bubble's NextRemark then moves it on.
        rX = talking ? -1 : 0;
    }

    private void Talk()
    {
        bool perspective = DefineOrientation();

        if (!talking && rX < myConversation.Length)
        {
            if (myConversation[rX].farmer)
            {
                bubbleFm.AssignRemark(myConversation[rX].remark, perspective);
            }
            else
            {
                bubbleSm.AssignRemark(myConversation[rX].remark, !perspective);
            }
            talking = true;
        }
    }

    public void NextRemark()
    {
        if (myConversation != null && rX < myConversation.Length - 1)
        {
            rX++;
            // On reaching the last remark, the hero is freed to accept goals again.
            if (rX == myConversation.Length - 1)
            {
                HeroController.singleton.meTalk = false;
            }
        }
        else
        {
            // After the last remark, the conversation ends and the partner stays busy for 5 more
            // seconds. A conversation of one remark frees the hero only here.
            HeroController.singleton.meTalk = false;
            myConversation = null;
            dX = 5.0f;
        }

        talking = false;
    }

    private bool DefineOrientation()
    {
        Vector2 heroViewport = Camera.main.WorldToViewportPoint(HeroController.singleton.transform.position);
        float heroDistance = (heroViewport - Vector2.zero).magnitude;
        Vector2 chatViewport = Camera.main.WorldToViewportPoint(myChat.transform.position);
        float chatDistance = (chatViewport - Vector2.zero).magnitude;

        // True when the hero is nearer the viewport's bottom-left corner. The farmer bubble then
        // takes the left offset and the partner the right.
        return heroDistance > chatDistance ? false : true;
    }
}
