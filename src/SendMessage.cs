/*
 * When the object is enabled, this calls a named method on Receiver through Unity's SendMessage.
 * It passes either no argument or the single field chosen by ParameterType.
 */
using UnityEngine;
using Skill.Framework;
using Skill.Framework.Sequence;

public class SendMessage : MonoBehaviour {
	public GameObject Receiver;
	public string FunctionName;
	public SendMessageOptions MessageOptions;
	public SendMessageParameter ParameterType;
	
	public float Float;
	public int Int;
	public bool Boolean;
	public UnityEngine.Object ObjectReference;
	public string String;

	/// <summary>
	/// Runs on every enable, not only the first, so toggling the object sends the message again.
	/// </summary>
	public void OnEnable() {
		if (Receiver != null) {
			if (!string.IsNullOrEmpty(FunctionName)) {
				// Only the field that matches ParameterType is sent, and the other fields are
				// ignored. A ParameterType value without a case here sends nothing and logs
				// nothing.
				switch (ParameterType) {
					case SendMessageParameter.None:
						// MessageOptions decides whether a receiver without a matching method
						// causes an error.
						Receiver.SendMessage(FunctionName, MessageOptions);
						break;
					case SendMessageParameter.Float:
						Receiver.SendMessage(FunctionName, Float, MessageOptions);
						break;
					case SendMessageParameter.Int:
						Receiver.SendMessage(FunctionName, Int, MessageOptions);
						break;
					case SendMessageParameter.Bool:
						Receiver.SendMessage(FunctionName, Boolean, MessageOptions);
						break;
					case SendMessageParameter.ObjectReference:
						Receiver.SendMessage(FunctionName, ObjectReference, MessageOptions);
						break;
					case SendMessageParameter.String:
						Receiver.SendMessage(FunctionName, String, MessageOptions);
						break;
				}
			} else {
				// A missing FunctionName or Receiver only logs a warning and sends nothing.
				Debug.LogWarning("You must specify a valid FunctionName for SendMessage event");
			}
		} else {
			Debug.LogWarning("You must specify a valid Receiver for SendMessage event");
		}
	}
}
