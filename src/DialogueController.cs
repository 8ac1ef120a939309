/*
 * Holds dialogue data and the text bubble that shows one remark at a time. Each bubble follows its
 * agent, fades the remark in, holds it, fades it out, and then asks DialogueChief for the next
 * remark.
 */
using UnityEngine;
using System;

/// <summary>
/// One remark; DialogueChief shows it in bubbleFm when farmer is set, else in bubbleSm.
/// </summary>
[Serializable]
public class Conversation
{
	public bool farmer;
	[TextArea]public string remark;
}

[CreateAssetMenu]
public class Dialogue : ScriptableObject
{
	public Conversation[] conversation;
}

public class DialogueController : MonoBehaviour
{
	private TextMesh myText;
	private float myFadeTime;
	private float fX;
	private bool fadeout;
	private float mySuspendTime;
	private float sX;
	private bool suspend;

	public SentimentClan agent;
	private Vector3 myBubble;

	// Start is called before the first frame update
	void Start()
	{
		myText = GetComponent<TextMesh>();
		myFadeTime = DialogueChief.singleton.fadeTime;
		mySuspendTime = DialogueChief.singleton.suspendTime;
		myBubble = Vector3.zero;
	}

	// Update is called once per frame
	void Update()
	{
		BubblePosition();
		if (myText.text != string.Empty)
		{
			DisplayRemark();
		}
	}

	private void BubblePosition()
	{
		transform.position = new Vector3(agent.transform.position.x + myBubble.x, agent.transform.position.y + myBubble.y, agent.transform.position.z + myBubble.z);

		transform.rotation = ViewController.singleton.gameObject.transform.rotation;
	}

	public void AssignRemark(string _remark, bool _left)
	{
		myText.anchor = _left ? TextAnchor.MiddleRight : TextAnchor.MiddleLeft;
		myBubble = _left ? DialogueChief.singleton.bubbleL : DialogueChief.singleton.bubbleR;
		BubblePosition();

		fX = 0;
		fadeout = false;
		sX = 0;
		suspend = false;

		myText.text = _remark;
		DisplayRemark();
	}

	private void DisplayRemark()
	{
		myText.color = Color.Lerp(Color.clear, DialogueChief.singleton.shade, fX);

		float alpha = fadeout ? -1 : 1;
		float delay = suspend ? 0 : 1;
		// fX rises by deltaTime / myFadeTime each frame, halts while suspended and falls once
		// fadeout is set. With fadeTime 2 and suspendTime 3, a remark takes about 2 s to appear,
		// is held 3 s and takes 2 s to fade.
		fX += Time.deltaTime * alpha / myFadeTime * delay;

		if (fX >= 1)
		{
			suspend = true;
			sX += Time.deltaTime;
			if (sX >= mySuspendTime)
			{
				suspend = false;
				fadeout = true;
			}
		}

		// The increment comes before this check, so a fresh remark starting at fX 0 is not ended
		// on its first frame.
		if (fX <= 0)
		{
			myText.text = null;
			DialogueChief.singleton.NextRemark();
		}
	}
}
