using UnityEngine;
using System;

[Serializable]
public class Conversation
{
	/// <summary>
	/// True sends the remark to the farmer bubble, false to the partner's bubble.
	/// </summary>
	public bool farmer;
	[TextArea]public string remark;
}

[CreateAssetMenu]
public class Dialogue : ScriptableObject
{
	public Conversation[] conversation;
}
